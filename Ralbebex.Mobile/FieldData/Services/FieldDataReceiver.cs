/*
 * Listens for communication messages and rebuilds the local field data form tables from their XML.
 * OnMessage passes config responses and FD profile responses to SaveFieldDataIntoDb. On a login
 * response in 2020 mode, it either converts the embedded mobile forms or requests an FD profile;
 * that profile's reply later comes back through the same handler. Each save first deletes all
 * stored field data and then writes the forms one by one. FieldDataSaved reads false while that
 * runs.
 */
using System;
using System.Linq;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.FieldData.Xml;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using Unity;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Interfaces;

namespace Ralbebex.Mobile.FieldData.Services {
	public class FieldDataReceiver : IFieldDataReceiver {
		[Dependency]
		public IUnityContainer Container { get; set; }

		[Dependency]
		public IConfiguration Config { get; set; }

		[Dependency]
		public IFieldDataSqlService FieldDataSqlService { get; set; }

		readonly ILoggerService Logger = new PrefixLoggerProxy("FD");

		// flag to indicate field data was saved
		// because there's a delay between when saving starts and finish
		public bool FieldDataSaved { get; internal set; } = true;

		/// <summary>
		/// Handles every received message. A null event and any command not checked below are
		/// ignored.
		/// </summary>
		[SubscribesTo ( "CommMessageReceived", typeof ( EventHandler<MessageEventArgs> ) )]
		public void OnMessage ( object sender, MessageEventArgs e ) {
			if ( e == null )
				return;

			if ( e.Command == Commands.GetMobileConfigsBeginDayResponse || e.Command == Commands.GetMobileConfigsResponse ) {
				SaveFieldDataIntoDb ( e.ResponseBody );
				return;
			}

			if ( e.Command == Commands.WglnProfileResponse ) {

				// Outside 2020 mode, or when no profile is present, control falls past the Connect
				// check and nothing is saved.
				if ( Config.Is2020Mode ) { // process wgln response for FD profiles
					var result = Serializer.Deserialize<FieldDataGetProfileResponse> ( e.ResponseBody );

					var theProfile = result ?.Profiles?.FirstOrDefault ();
					if ( theProfile != null ) {
						Logger.Information ( $"Processing '{theProfile.Name}' FD profile" );
						// Only the first profile's field data is saved; any later profiles are
						// ignored.
						SaveFieldDataIntoDb ( result.Profiles.First ().FieldData );
						return;
					}
				}

			}

			if ( e.Command == Commands.Connect ) {
				//Login Response
				if ( Config.Is2020Mode ) {
					var loginResponse = Serializer.Deserialize<LoginResponse> ( e.ResponseBody );
					// A login response without Purposes triggers neither the conversion nor the
					// profile request.
					if ( loginResponse != null && loginResponse.Purposes != null ) {
						// Embedded mobile forms are used only when wGLN forms are off and at least
						// one form is present. Otherwise a profile request is sent, and its answer
						// is handled by the WglnProfileResponse branch.
						if ( !Config.UsewGLNForms && loginResponse.MobileFormsXml?.MobileForms?.Any () == true ) {
							ConvertMobileForms ( loginResponse.MobileFormsXml );
						} else {
							//Send FD Profile request
							Resolver.Resolve<IWGlnProfileService> ().SendFDProfileRequest ();
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears every stored field data table through the SQL service, with no per-form
		/// filtering.
		/// </summary>
		public void RemoveFieldData () {
			FieldDataSqlService.DeleteAll ();
		}

		/// <summary>
		/// A missing FieldData element or an empty form list returns before anything is deleted, so
		/// the stored forms survive an empty response.
		/// </summary>
		void SaveFieldDataIntoDb ( string fdXml ) {
			Logger.Information ( "Processing message" );
			var fieldDataResponse = Serializer.Deserialize<FieldDataResponse> ( fdXml );

			if ( fieldDataResponse == null || fieldDataResponse.FieldData == null || fieldDataResponse.FieldData.Forms == null ||
				 !fieldDataResponse.FieldData.Forms.Any () )
				return;
			SaveFieldDataIntoDb ( fieldDataResponse.FieldData );
		}

		/// <summary>
		/// The profile path calls this without the emptiness check. A null FieldData or Forms
		/// throws at the count in the log line, before DeleteAll runs, and is only logged.
		/// </summary>
		void SaveFieldDataIntoDb ( FieldDataXml fdXml ) {
			try {
				// Cleared before the delete and restored in finally. It therefore reads false only
				// while a save is running, even when that save throws.
				FieldDataSaved = false;
				Logger.Information ( $"Found {fdXml.Forms.Count ()} forms. Removing old FD forms from the DB" );
				FieldDataSqlService.DeleteAll ();
				// A form that fails is logged and skipped, so the remaining forms still save. A
				// failure in DeleteAll instead skips the whole loop.
				foreach ( FieldDataFormXml form in fdXml.Forms ) {
					try {
						Logger.Information ( "Saving \"" + form.Name + "\" form on action \"" + form.Action + "\"" );
						// GeoComplete forms have their stop type text cleared, so they are stored
						// with StopType reading as NONE.
						if ( ! string.IsNullOrEmpty ( form.StopTypeText ) && form.Action.Equals ( FormActions.GeoComplete ) ) {
							Logger.Information ( "Removing StopType property for \"" + form.Name + "\" form on action \"" + form.Action + "\"" );
							form.StopTypeText = null;
						}
						FieldDataSqlService.SaveFieldDataForm ( form );
					} catch ( Exception ex ) {
						Logger.Error ( ex, "Error while saving field data form " + form.Name );
					}
				}
			} catch ( Exception ex ) {
				Logger.Error ( ex, "Error while saving field data" );
			} finally {
				FieldDataSaved = true;
			}

		}

		/// <summary>
		/// iOS and Android use WglnProfile responses thru 2020 LoginResponse messages
		/// FD profiles, as part of LoginResponse or WglnProfile, need to be converted
		/// into FD profiles
		/// </summary>
		void ConvertMobileForms ( MobileFormsXml forms ) {
			try {
				// Old forms are deleted before the null check, so they are gone even when there is
				// nothing to convert.
				FieldDataSqlService.DeleteAll ();
				if ( forms != null && forms.MobileForms != null ) {
					// There is no per-form catch here, so one failing form stops the rest and is
					// logged by the outer catch.
					forms.MobileForms.ForEach ( mf => {
                        Logger.Information("Saving \"" + mf.Description + "\" form on action \"" + mf.Type + "\"");
						FieldDataSqlService.SaveFieldDataForm ( mf );
					} );
				}
			} catch ( Exception ex ) {
				Logger.Error ( ex, "Error while saving field data - MF" );
			}
		}
	}
}
