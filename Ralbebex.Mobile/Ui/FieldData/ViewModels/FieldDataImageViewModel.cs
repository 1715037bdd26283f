/*
 * Wraps one stop photo as an image record paired with a value record and keeps the two in step.
 * The pair is passed in, loaded from the database through GetInstancesForStop, or built from raw
 * bytes. When built from bytes, the value record copies the image's parent, owner, label and
 * timestamp and stores the image's Id as its value. SaveToDb and DeleteFromDb act on both records
 * through the resolved field data service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Resolver = GARVEVEX.Foundation.Core.UnityExt.Resolver;

namespace Ralbebex.Mobile.Ui.FieldData.ViewModels {
	public class FieldDataImageViewModel : MlxViewModel {
		protected IFieldDataSqlService DbService { get; } = Resolver.Resolve<IFieldDataSqlService>();
		protected IFieldDataValue FdValue { set; get; }
		protected IFieldDataImage FdImage { set; get; }

		/// <summary>
		/// FdImage must be set before any of these accessors are used; the parameterless
		/// constructor leaves it null.
		/// </summary>
		public string Id { get { return FdImage.Id; } set { FdImage.Id = value; } }
		public string ParentId { get { return FdImage.ParentId; } set { FdImage.ParentId = value; } }
		public string OwnerId { get { return FdImage.OwnerId; } set { FdImage.OwnerId = value; } }
		public byte[] ImageThumb { get { return FdImage.ImageThumb; } set { FdImage.ImageThumb = value; } }
		public byte[] Image { get { return FdImage.Image; } set { FdImage.Image = value; } }
		/// <summary>
		/// The label is written to both records so the value record stays in step, and then change
		/// notification is raised for Label.
		/// </summary>
		public string Label { get { return FdImage.Label; } set { FdImage.Label = value; FdValue.Label = value; ForceOnPropertyChanged(nameof(Label)); } }
		public DateTime TStamp { get { return FdImage.TStamp; } set { FdImage.TStamp = value; } }

		public FieldDataImageViewModel() { }

		public FieldDataImageViewModel(IFieldDataImage fdImage, IFieldDataValue fdValue) : this() {
			FdImage = fdImage;
			FdValue = fdValue;
		}

		/// <summary>
		/// The value record is built from the new image, so it inherits the stop as both owner and
		/// parent.
		/// </summary>
		public FieldDataImageViewModel(string stopId, byte[] image, byte[] imageThumb = null, string label = null) : this() {
			FdImage = CreateFdImage(stopId, image, imageThumb, label);
			FdValue = CreateFdValue(FdImage);
		}

		/// <summary>
		/// Only images flagged as stop photos are kept, and each is paired with the value found
		/// under its Id. An image without a value is dropped, so the result can be shorter than the
		/// image list, or empty.
		/// </summary>
		public IEnumerable<FieldDataImageViewModel> GetInstancesForStop(string stopId) {
			var instances = new List<FieldDataImageViewModel>();
			DbService.GetFieldDataImages(stopId)
				.Where(image => image.IsStopPhoto)
				.ForEach(image => {
					IFieldDataValue value = DbService.GetFieldDataValue(image.Id);
					if (value != null) {
						instances.Add(new FieldDataImageViewModel(image, value));
					}
				});
			return instances;
		}

		public void SaveToDb() {
			DbService.SaveFieldDataImage(FdImage);
			DbService.SaveFieldDataValue(FdValue);
		}

		public void DeleteFromDb() {
			DbService.DeleteFieldDataImage(FdImage);
			DbService.DeleteFieldDataValue(FdValue);
		}

		/// <summary>
		/// The stop Id serves as both owner and parent of the new image.
		/// </summary>
		protected IFieldDataImage CreateFdImage(string stopId, byte[] image, byte[] imageThumb = null, string label = null, DateTime? tStamp = null) {
			return Resolver.Resolve<IFieldDataImage>().GetInstance(ownerId: stopId, image: image, parentId: stopId, imageThumb: imageThumb, label: label, tStamp: tStamp);
		}

		protected IFieldDataValue CreateFdValue(IFieldDataImage fdImage) {
			return Resolver.Resolve<IFieldDataValue>().GetInstance(parentId: fdImage.ParentId, value: fdImage.Id, ownerId: fdImage.OwnerId, label: fdImage.Label, tStamp: fdImage.TStamp);
		}
	}
}
