// Stand-in for the other apps of the device that device.xml names (<app package=".." activities="ACTION .." receivers="ACTION .." permissions=".."/>): what reaches one is written out as "(package) ACTION extras"; the in-cab XRS app (com.allera.ignition) also answers the app's commands through its service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;

namespace AndroidHost
{
	static class Apps
	{
		public static void Install (XElement device)
		{
			foreach (var element in device.Elements ("app")) {
				var app = new InstalledApp { PackageName = (string) element.Attribute ("package") };
				string [] List (string name) => ((string) element.Attribute (name) ?? "").Split (' ', StringSplitOptions.RemoveEmptyEntries);
				app.Activities.UnionWith (List ("activities"));
				app.Receivers.UnionWith (List ("receivers"));
				app.Permissions.UnionWith (List ("permissions"));
				app.Receive = intent => Console.WriteLine ($"({app.PackageName}) {intent.Action}{intent.Data?.ToString ().Insert (0, " ")}"
					+ string.Concat ((intent.Extras?.KeySet () ?? new string [0]).Select (key => $" {key}={Text (intent.Extras.Get (key))}")));
				if (app.PackageName == Xrs.Package)
					app.Bind = intent => new Xrs ();
				lock (InstalledApp.All)
					InstalledApp.All.Add (app);
			}
		}

		static string Text (object value) => value is string [] list ? string.Join (",", list) : value?.ToString ();

		/// <summary>The XRS app's service: it signs a driver in and out of the hours-of-service log ("cmd=login;did=..", "cmd=logout", ...) and answers "resp=ack" or "resp=nak;err=N;text=..".</summary>
		class Xrs : Com.Allera.Ignition.Communicator.IIPCCommunicatorStub
		{
			public const string Package = "com.allera.ignition";
			static string driver;

			public override string SendCommandToServer (string @params)
			{
				var fields = @params.Split (';').Select (f => f.Split ('=', 2)).Where (f => f.Length == 2).ToDictionary (f => f [0], f => f [1]);
				Console.WriteLine ($"({Package}) {@params.Split (";pwd=") [0]}");
				switch (fields.GetValueOrDefault ("cmd")) {
				case "ping":
				case "viewlog":
					return "resp=ack";
				case "login":
					if (driver != null)
						return "resp=nak;err=9;text=Already logged in.";
					driver = fields.GetValueOrDefault ("did");
					return "resp=ack";
				case "logout":
				case "activate":
					if (driver == null)
						return "resp=nak;err=3;text=Not logged in.";
					if (fields ["cmd"] == "logout")
						driver = null;
					return "resp=ack";
				default:
					return "resp=nak;err=29;text=Command not found.";
				}
			}
		}
	}
}
