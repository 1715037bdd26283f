/*
 * Handles GetSummaryForms messages from the event broker: it finds the SummaryData element in the
 * response body, parses its SummaryForm children into SummaryFormXml objects, and replaces all
 * stored forms with them through the SQL service. Parsing turns Loop and SummaryField elements
 * into element objects, recursing into loops so they can nest. Saving deletes every stored form
 * first, then saves the forms one at a time.
 */
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.SummaryForms.Interfaces;
using Ralbebex.Mobile.SummaryForms.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Unity;

namespace Ralbebex.Mobile.SummaryForms.Services
{
	/// <summary>
	/// <see cref="ISummaryFormsReceiver"/>
	/// </summary>
	public class SummaryFormsReceiver : ISummaryFormsReceiver
	{
		#region Dependency Injections

		[Dependency]
		public IUnityContainer Container { get; set; }

		[Dependency]
		public ILoggerService Logger { get; set; }

		[Dependency]
		public ISummaryFormsSqlService DbService { get; set; }

		#endregion

		#region EventBroker

		[SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
		public void OnMessage(object sender, MessageEventArgs e)
		{
			if (e.Command != Commands.GetSummaryForms || !e.IsValid) return;

			// In demo mode stored forms are cleared even when the response turns out to hold no
			// forms.
			if (Container.Resolve<IApplicationInfo>().IsDemoMode)
				RemoveSummaryForms();

			XElement doc = XDocument.Parse(e.ResponseBody).Elements().First();

			var sfElement = doc.Elements().FirstOrDefault(el => el.Name == "SummaryData");
			if (sfElement == null) return;

			var summaryForms = ParseSF(sfElement);

			// Returning on an empty list keeps the stored forms, since SaveSummaryForms would
			// delete them all.
			if (!summaryForms.Any()) return;


			Logger.Information($"{summaryForms.Count} Summary forms found - saving to Database");
			SaveSummaryForms(summaryForms);
		}

		#endregion

		#region Public

		public void RemoveSummaryForms()
		{
			DbService.DeleteAllSummaryForms();
		}

		public void SaveSummaryForms(List<SummaryFormXml> forms)
		{
			try
			{
				// Deleting first means only forms from this message remain afterwards, less any
				// that fail to save.
				RemoveSummaryForms();

				foreach (SummaryFormXml form in forms)
				{
					// A form that fails to save is logged and skipped; later forms are still
					// saved.
					try
					{
						Logger.Information($"SF - Saving \"{form.Name}\" form on action \"{form.Action}\"");
						DbService.SaveSummaryForm(form);
					}
					catch (Exception ex)
					{
						Container.Resolve<ILoggerService>().Error(ex, $"Error while saving summary form {form.Name}", ex);
					}
				}
			}
			catch (Exception ex)
			{
				// Also catches a failure in the delete step, in which case no form is saved.
				Container.Resolve<ILoggerService>().Error(ex, "Error while saving summary data", ex);
			}
		}
		#endregion

		#region Private

		private List<SummaryFormXml> ParseSF(XElement SFElement)
		{
			List<SummaryFormXml> result = new List<SummaryFormXml>();
			SFElement
			    .Elements()
			    .ForEach(formElement =>
			    {
					// Skips non-SummaryForm children; this return only leaves the lambda.
					if (formElement.Name != "SummaryForm") return;
					{
						SummaryFormXml form = Serializer.Deserialize<SummaryFormXml>(formElement);
						// Elements is overwritten with the children parsed by ParseFormElement, in
						// document order.
						form.Elements = new List<SummaryFormElement>();
						formElement
						    .Elements()
						    .ForEach(fieldElement => form.Elements.Add(ParseFormElement(fieldElement)));
						result.Add(form);
					}
			    });
			return result;
		}

		private SummaryFormElement ParseFormElement(XElement element)
		{
			switch (element.Name.LocalName)
			{
				case "Loop":
					return ParseLoop(element);
				case "SummaryField":
					return ParseSummaryField(element);
				default:
					break;
			}

			// Unrecognised child names yield null, which callers still add to the parent's
			// Elements list.
			return null;
		}

		private SummaryFormLoopXml ParseLoop(XElement loopElement)
		{
			var loop = Serializer.Deserialize<SummaryFormLoopXml>(loopElement);
			loop.Elements = new List<SummaryFormElement>();
			// Each child goes back through ParseFormElement, so loops may hold loops at any depth.
			loopElement.Elements().ForEach(element => loop.Elements.Add(ParseFormElement(element)));
			return loop;
		}

		private SummaryFormFieldXml ParseSummaryField(XElement fieldElement)
		{
			return Serializer.Deserialize<SummaryFormFieldXml>(fieldElement);
		}

		#endregion
	}
}
