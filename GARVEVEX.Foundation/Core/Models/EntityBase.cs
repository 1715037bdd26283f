/*
 * Base for stored entities whose Id is created lazily as a new GUID string on first read, and
 * whose ordering compares Ids.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Xml;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Xml.Serialization;

namespace GARVEVEX.Foundation.Core.Models
{
	public abstract class EntityBase : IEntityBase, IComparable, IXmlValidator
	{
		private string _id;

		[PrimaryKey]
		[XmlIgnore]
		[JsonIgnore]
		public string Id
		{
			get
			{
				if (_id == null)
				{
					_id = Guid.NewGuid().ToString();
				}

				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public int CompareTo(object obj)
		{
			if (obj is EntityBase entity)
			{
				return Id.CompareTo(entity.Id);
			}
			// Null or non-EntityBase arguments make this instance sort first.
			return -1;
		}

		public virtual void OnXmlDeserialized() { }

	}
}
