/*
 * Builds a user profile from a SOAP reply by walking every element in document order and matching
 * local names, ignoring namespaces. Scalar fields take the last matching element. Roles and
 * subscriptions accumulate enum values parsed case-insensitively. An appEntry keyed geotabsession
 * fills GeotabSession. Any XML parse error is swallowed, leaving the fields unset but SoapXml
 * kept.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Ralbebex.Mobile.Core.Models;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Communication.Sso
{
	public class SsoUserProfile
	{
		public string Domain { get; private set; }
		public string UserName { get; private set; }
		public string FirstName { get; private set; }
		public string LastName { get; private set; }
		public DateTime? Expiration { get; set; }
		private List<SsoRoles> Roles { get; set; }
		private List<SsoSubscriptions> Subscriptions { get; set; }
		public string SoapXml { get; set; }
		public GeotabSession GeotabSession { get; private set; }

		public SsoUserProfile(string soapXml)
		{
			SoapXml = soapXml;
			Roles = new List<SsoRoles>();
			Subscriptions = new List<SsoSubscriptions>();

			try
			{
				var xdoc = XDocument.Parse(soapXml);
				foreach (var xelem in xdoc.Descendants())
				{
					switch (xelem.Name.LocalName)
					{
						case "appEntry":
							ProcessAppEntry(xelem);
							break;
						case "domain":
							Domain = xelem.Value;
							break;
						case "username":
							UserName = xelem.Value;
							break;
						case "firstName":
							FirstName = xelem.Value;
							break;
						case "lastName":
							LastName = xelem.Value;
							break;
						case "expirationDate":
							// A failed parse leaves dt as DateTime.MinValue, which is still
							// stored. Expiration is null only when the element is missing.
							DateTime.TryParse(xelem.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt);
							Expiration = dt;
							break;
						case "role":
							// Unknown role names are skipped, and a repeated role is added twice.
							// Subscriptions follow the same rule.
							if (Enum.TryParse(xelem.Value, true, out SsoRoles role))
							{
								Roles.Add(role);
							}
							break;
						case "subscription":
							if (Enum.TryParse(xelem.Value, true, out SsoSubscriptions subscription))
							{
								Subscriptions.Add(subscription);
							}
							break;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public bool HasRole(SsoRoles role)
		{
			return Roles.Contains(role);
		}

		public bool HasSubscription(SsoSubscriptions subscription)
		{
			return Subscriptions.Contains(subscription);
		}

		public class AppEntry
		{
			public string Key { get; set; }
			public string Value { get; set; }
		}

		private void ProcessAppEntry(XElement xelem)
		{
			var app = GetAppEntry(xelem);

			// Only the geotabsession key is handled. Other entries, and one without a key, are
			// ignored.
			switch (app.Key)
			{
				case "geotabsession":
					ParseGlnGeotabSession(app.Value);
					var sessionId = GeotabSession?.SessionId;
					if (!string.IsNullOrEmpty(sessionId))
					{
						// The session ID is masked before the raw value is logged.
						SsoLogger.Info("GeotabDrive geotabsession: " + app.Value.Replace(sessionId, "****"));
					}
					break;
			}
		}

		private AppEntry GetAppEntry(XElement xelem)
		{
			var app = new AppEntry();

			// A missing key or value attribute leaves that property null.
			foreach (var xattr in xelem.Attributes())
			{
				if (xattr.Name.LocalName == "key")
				{
					app.Key = xattr.Value;
				}
				if (xattr.Name.LocalName == "value")
				{
					app.Value = xattr.Value;
				}
			}

			return app;
		}

		private void ParseGlnGeotabSession(string sessionStr)
		{
			try
			{
				// Every parenthesis is removed and braces are added, so ("a":1) becomes {"a":1}. A
				// null input throws; the error is logged and GeotabSession is left null.
				var str = "{" + sessionStr.Replace("(", "").Replace(")", "") + "}";
				GeotabSession = JsonConvert.DeserializeObject<GeotabSession>(str);
			}
			catch (Exception ex)
			{
				SsoLogger.Error(ex, "GLN Geotab session parsing failed");
				GeotabSession = null;
			}
		}
	}
}
