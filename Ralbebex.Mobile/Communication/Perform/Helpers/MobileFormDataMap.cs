/*
 * A dictionary from owner id to a StringBuilder holding that owner's form data as comma-separated
 * key=value pairs. ProcessFDElement walks an element recursively, emitting plain fields under
 * their id and repeatable lists under "id#LIST" with value;qty pairs, and skips fields that carry
 * an image id. Update feeds those pairs through AppendMfData into each owner's builder. Values are
 * only ever appended, so a field sent twice appears twice in the text.
 */
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
	public class MobileFormDataMap : Dictionary<string, StringBuilder>
	{
		private static ILoggerService Logger = new PrefixLoggerProxy(typeof(MobileFormDataMap));

		private const string Delimiter = ",";
		private const string Separator = "=";
		private const string DoubleQuote = "\"";

		internal static bool IgnoreFDField(MessageFieldElement field)
		{
			bool shouldIgnore = !string.IsNullOrEmpty(field.ImageId);
			if (shouldIgnore)
			{
				Logger.Information("Ignoring field: " + field.FId);
			}
			return shouldIgnore;
		}

		public string GetMobileFormData(string ownerId)
		{
			StringBuilder mobileFormData = GetBuilder(ownerId, false);
			return mobileFormData?.ToString();
		}

		internal static void ProcessFDElement(MessageFieldDatasElement element, Action<string, string> processAction)
		{
			// Build MFD fields
			if (element.Fields != null)
			{
				element.Fields.Where(fld => !IgnoreFDField(fld)).ForEach(field => processAction?.Invoke(field.FId, field.Value));
			}

			// Build MFD lists
			if (element.RFields != null)
			{
				element.RFields.Select(rField => new
				{
					first = rField.Fields?.FirstOrDefault() ?? rField.Childs.First(),
					childs = GetRepeatableActualFields(rField)
				}).Where(fldPair => !IgnoreFDField(fldPair.first)).ForEach(fldPair =>
				{
					string key = fldPair.first.FId;
					key += "#LIST";
					// For example, children "A" with qty "2" and "B" with no qty give "A;2;B;1",
					// which is appended as "F1#LIST=A;2;B;1".
					string value = string.Join(";", fldPair.childs.Select(f => f.Value + ';' + (!string.IsNullOrEmpty(f.Qty) ? f.Qty : "1")));
					processAction?.Invoke(key, value);
				});
			}

			// Children are visited even when their parent was skipped for carrying an image id.
			// Nested values are emitted after the whole current level.
			if (element.HasFields)
			{
				element.Fields?.ForEach(mfe =>
				{
					ProcessFDElement(new MessageFieldDatasElement() { Fields = mfe.Childs, RFields = mfe.RFields }, processAction);
				});
			}

			if (element.HasRFields)
			{
				element.RFields?.ForEach(rf => GetRepeatableActualFields(rf).ForEach(mfe =>
				{
					ProcessFDElement(new MessageFieldDatasElement() { Fields = mfe.Childs, RFields = mfe.RFields }, processAction);
				}));
			}
		}

		internal static List<MessageFieldElement> GetRepeatableActualFields(MessageRepeatableFieldElement rFe)
		{
			if (rFe.HasFields == false)
			{
				return rFe.Childs;
			}
			else
			{
				return rFe.Fields;
			}
		}

		public void Update(List<MessageFieldDatasElement> fieldData, HashSet<string> updatedOwners = null)
		{
			fieldData?.ForEach(element =>
			{
				// A null OwnerId makes the dictionary lookup throw ArgumentNullException.
				StringBuilder sb = GetBuilder(element.OwnerId, true);

				ProcessFDElement(element, (FId, FValue) =>
				{
					AppendMfData(sb, FId, FValue);
				});

				updatedOwners?.Add(element.OwnerId);
			});
		}

		public StringBuilder GetBuilder(string ownerId, bool createIfNotFound)
		{
			StringBuilder mfBuilder;
			// With createIfNotFound false, a missing owner returns null, so GetMobileFormData
			// returns null.
			if (!TryGetValue(ownerId, out mfBuilder))
			{
				if (createIfNotFound)
				{
					mfBuilder = new StringBuilder();
					this[ownerId] = mfBuilder;
				}
			}
			return mfBuilder;
		}

		public void RemoveBuilder(string ownerId)
		{
			Remove(ownerId);
		}

		public static void AppendMfData(StringBuilder sb, string key, string value)
		{
			// The delimiter goes in only between pairs, so the first pair has no leading comma.
			if (sb.Length > 0)
			{
				sb.Append(Delimiter);
			}

			sb.Append(key).Append(Separator);
			if (!string.IsNullOrEmpty(value))
			{
				// Double quotes become single quotes first, so the only double quotes left are the
				// wrapping ones. For example, a,b becomes "a,b", and an empty value leaves just
				// "key=".
				value = value.Replace('\"', '\'');
				if (value.Contains(Delimiter) || value.Contains(Separator))
				{
					sb.Append(DoubleQuote).Append(value).Append(DoubleQuote);
				}
				else
				{
					sb.Append(value);
				}
			}
		}
	}
}
