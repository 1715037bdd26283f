/*
 * Turns device and application settings into one pipe-delimited activation string, and reads such
 * a string back into IApplicationInfo and IDeviceInfo. CreateContent writes thirteen fields in a
 * fixed order, and ProcessTokens reads them back by the same positions, so the two must change
 * together. Token 0 is the device ID. The IConfiguration overload of ExtractContent applies a
 * string only when that ID matches the current device; the other overload applies it without that
 * check.
 */
using System;
using Ralbebex.Mobile.Core.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;

using Environment = System.Environment;

namespace Ralbebex.Mobile.Communication.Services
{
	public class ActivationFile
	{

		/// <summary>
		/// Field separator. No field value may contain it, because Split would shift every later
		/// token to the wrong position.
		/// </summary>
		private const string delimiter = "|";

		public static string CreateContent(IConfiguration config, ILoggerService logger)
		{
			logger.Information("Creating Activation File:");
			string[] data =
			{
				config.DeviceInfo.DeviceId,
				config.ApplicationInfo.AppVersion,
				config.DeviceInfo.OrgId,
				config.ApplicationInfo.ApplicationMode.ToString(),
				config.ApplicationInfo.Environment.ToString(),
				config.ApplicationInfo.ServiceUrl,
				config.DeviceInfo.GroupId,
				config.DeviceInfo.GroupName,
				config.DeviceInfo.DeviceName,

				// optional
				StringOrSpace(config.ApplicationInfo.OrderUrl),
				StringOrSpace(config.DeviceInfo.CenterKey),
				StringOrSpace(config.DeviceInfo.PhoneNumber),
				StringOrSpace(config.DeviceInfo.DemoWebPath)
			};
			var content = String.Join(delimiter, data);
			logger.Information($"{content}");
			return content;
		}

		public static bool ExtractContent(string content, IConfiguration config)
		{
			var tokens = Tokenize(content);
			// A null string or a different device ID leaves the configuration untouched and
			// returns false.
			if (tokens != null && tokens[0] == config.DeviceInfo.DeviceId)
			{
				return ProcessTokens(tokens, config.ApplicationInfo, config.DeviceInfo);
			}

			return false;
		}

		public static bool ExtractContent(string content, IApplicationInfo applicationInfo, IDeviceInfo deviceInfo)
		{
			var tokens = Tokenize(content);
			return ProcessTokens(tokens, applicationInfo, deviceInfo);
		}


		private static string[] Tokenize(string content)
		{
			if (content == null)
			{
				return null;
			}
			return content.Split(delimiter.ToCharArray());
		}

		public static bool ProcessTokens(string[] tokens, IApplicationInfo applicationInfo, IDeviceInfo deviceInfo)
		{
			// Any exception in the block is swallowed and reported as false. Fields assigned
			// before the throw keep their new values.
			if (tokens != null && tokens.Length >= 8)
			{
				try
				{
					// required
					applicationInfo.AppVersion = tokens[1];
					applicationInfo.ApplicationMode = EnumUtil.Parse(tokens[3], Core.Enums.ApplicationMode.Offline);
					applicationInfo.Environment = EnumUtil.Parse(tokens[4], Core.Enums.Environment.Unknown);
					applicationInfo.ServiceUrl = tokens[5];
					applicationInfo.OrderUrl = GetToken(tokens, 9);
					deviceInfo.DeviceId = tokens[0];
					deviceInfo.OrgId = tokens[2];
					deviceInfo.GroupId = tokens[6];
					deviceInfo.GroupName = tokens[7];
					deviceInfo.DeviceName = tokens[8];

					// optional
					deviceInfo.CenterKey = GetToken(tokens, 10);
					deviceInfo.PhoneNumber = GetToken(tokens, 11);
					deviceInfo.DemoWebPath = GetToken(tokens, 12);
					return true;
				}
				catch
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Empty optional fields are written as a single space, and GetToken trims on read. So a
		/// null PhoneNumber is written as " " and read back as an empty string.
		/// </summary>
		private static String StringOrSpace(string str)
		{
			return String.IsNullOrEmpty(str) ? " " : str;
		}

		private static string GetToken(string[] tokens, int indx)
		{
			// An index past the end yields empty. For example, a 12-token string gives an empty
			// DemoWebPath at index 12.
			return indx >= tokens.Length ? string.Empty : (tokens[indx]?.Trim() ?? string.Empty);
		}
	}
}
