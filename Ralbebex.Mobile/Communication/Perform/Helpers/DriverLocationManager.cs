/*
 * Turns an incoming GPS tracking request into a DriverLocationRecord and writes it into an
 * in-memory record store. Coordinates are scaled by a configured factor and truncated to integers,
 * and speed is converted between km/h and mph to match the configured unit system before being
 * truncated. The store is fetched lazily on first use. Config and Container must be injected
 * before CreateDriverLocation runs. Any failure is logged by exception type name and not rethrown.
 */
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.Utils;
using Unity;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
	public class DriverLocationManager
	{
		private const double SECONDS_PER_HOUR = 3600.0;
		private const double METERS_PER_KM = 1000.0;
		private const double MILES_PER_KM = 0.621371192237334;
		private const double MPS_TO_KM_PER_HOUR = 3.6;
		private const double MPS_TO_MILES_PER_HOUR = 2.2369362920544025;

		private RecordStore<DriverLocationRecord> _driverLocationStore;

		[Dependency]
		public IConfiguration Config { get; set; }

		[Dependency]
		public IUnityContainer Container { get; set; }

		/// <summary>
		/// Fetched from MemTableStore on first access and then reused for every later call.
		/// </summary>
		protected RecordStore<DriverLocationRecord> DriverLocationStore
		{
			get
			{
				if (_driverLocationStore == null)
				{
					_driverLocationStore = MemTableStore.getRecordStore<DriverLocationRecord>();
				}

				return _driverLocationStore;
			}
		}

		public void CreateDriverLocation(TrackingGpsRequest req)
		{
			try
			{
				DriverLocationRecord record = new DriverLocationRecord
				{
					latitude = ConvertDegToGpsUnits(req.GpsElement.Latitude.ToDouble()), 
					longitude = ConvertDegToGpsUnits(req.GpsElement.Longitude.ToDouble()), 
					speed = (int) ConvertSpeed(req.GpsElement.Speed.ToDouble(), req.GpsElement.SpeedUnit),
					// from payload - wire message
					collectionTime = req.GpsElement.SatTStamp.To2020DateTime(),
					hdopTimes10 = 0 // not used 
				};

				DriverLocationStore.UpsertRecord(record, 2);
			}
			catch (System.Exception ex)
			{
				// Any exception from the conversions ends up here, for example a null GpsElement
				// or a null unit. Only the exception type name is logged, the message is dropped,
				// and no record is stored.
				Container.Resolve<ILoggerService>().Error(ex.GetType().Name + " when creating DriverLocationRecord");
			}
		}

		private int ConvertDegToGpsUnits(double degrees)
		{
			// For a factor of 100000, 51.5 degrees becomes 5150000. The cast truncates toward
			// zero, so any fraction left after scaling is lost.
			return (int)(degrees * Config.GpsConvertUnits); // convert to GPS Format
		}

		private double ConvertSpeed(double inputSpeed, string unit)
		{
			// Only the exact, case-sensitive string "km/h" is taken as metric input. Any other
			// unit string is treated as miles per hour.
			if (unit.Equals("km/h"))
			{
				if (Config.MetricUnits)
				{
					return inputSpeed;
				}
				else
				{
					// For example, 100 km/h becomes about 62.14 mph, which the caller truncates to
					// 62.
					return inputSpeed * MILES_PER_KM;
				}
			}
			else
			{
				// already in mile/hr
				if (Config.MetricUnits)
				{
					// For example, 60 mph divided by 0.6214 gives about 96.56 km/h, which the
					// caller truncates to 96.
					return inputSpeed / MILES_PER_KM;
				}
				else
				{
					return inputSpeed;
				}
			}
		}
	}
}
