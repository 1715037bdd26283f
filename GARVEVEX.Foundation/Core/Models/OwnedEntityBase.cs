/*
 * Entity linked to an owner by OwnerId, which InitializeDbIds sets and which is excluded from XML
 * and JSON.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace GARVEVEX.Foundation.Core.Models
{
	public abstract class OwnedEntityBase : EntityBase
	{
		[XmlIgnore]
		[JsonIgnore]
		public string OwnerId { get; set; }

		public virtual void InitializeDbIds(string ownerId)
		{
			OwnerId = ownerId;
		}
	}
}
