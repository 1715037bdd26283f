/*
 * Models one inspection point, with current and previous defect states held as strings, plus
 * notes, a mechanic action and defect images. A wrapper list serializes points as InspectionPoint
 * elements. Two computed properties, kept out of XML and the table, read the state strings through
 * EnumUtil.ToEnum with NODEFECT as the fallback. The FromXml methods on the list and on the point
 * make copies stamped with a parent ID.
 */
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Dvir.Model.Enums;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Dvir.Model.Models
{
    [XmlRoot(ElementName = "InspectionPoints")]
    public class ListInspectionPoints
    {
        [Ignore]
        [XmlElement(ElementName = "InspectionPoint")]
        public List<InspectionPoint> InspectionPoints { get; set; }
        #region Transitory Methods
        /// <summary>
        /// Each point is rebuilt through InspectionPoint.FromXml, so the copies hold only the
        /// fields that method copies. A null InspectionPoints list makes Select throw
        /// ArgumentNullException.
        /// </summary>
        public ListInspectionPoints FromXml(ListInspectionPoints inspectionPoints, string parentId)
        {
            return new ListInspectionPoints
            {
                InspectionPoints = inspectionPoints.InspectionPoints
                    .Select(o => new InspectionPoint().FromXml(o, parentId)).ToList()
            };
        }
        #endregion

    }

    [Table("DVSC_InspectionPoint")]
    public class InspectionPoint : EntityBase, IComparable
    {
        #region Transitory Properties
        [XmlIgnore]
        public string ParentId { get; set; }
        #endregion

        #region Serialized Properties
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("ID")]
        public string InspectionPointID { get; set; }

        [XmlAttribute("CurrentState")]
        public string CurrentInspectionPointState { get; set; }

        [XmlAttribute("PreviousState")]
        public string PreviousInspectionPointState { get; set; }

        [XmlAttribute("MechanicAction")]
        public string MechanicRepairAction { get; set; }

        [XmlAttribute("DriverNotes")]
        public string DriverNoteRecord { get; set; }

        [XmlAttribute("RepairNotes")]
        public string RepairNoteRecord { get; set; }

        [XmlAttribute("Active")]
        public bool ActivePoint { get; set; }

        [Ignore]
        [XmlElement("DefectImages", Form = XmlSchemaForm.Unqualified)]
        public DefectImageCollection DefectImages { get; set; }

        #endregion

        /// <summary>
        /// The current state wins unless it is NODEFECT, in which case the previous state is used.
        /// For example, current NODEFECT and previous set to a defect state gives that previous
        /// state. Both NODEFECT gives NODEFECT.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public ModelEnums.DefectState CumulativeDefectState
        {
            get
            {
                ModelEnums.DefectState state = ModelEnums.DefectState.NODEFECT;


                ModelEnums.DefectState currentState = EnumUtil.ToEnum<ModelEnums.DefectState>(this.CurrentInspectionPointState, ModelEnums.DefectState.NODEFECT);

                if (currentState != ModelEnums.DefectState.NODEFECT)
                {
                    state = currentState;
                }
                else
                {
                    ModelEnums.DefectState previousState = EnumUtil.ToEnum<ModelEnums.DefectState>(this.PreviousInspectionPointState, ModelEnums.DefectState.NODEFECT);
                    if (previousState != ModelEnums.DefectState.NODEFECT)
                    {
                        state = previousState;
                    }
                    
                }
                return state;
            }
        }

        /// <summary>
        /// True only when the current state is NODEFECT, the previous state is not, and a mechanic
        /// action is recorded. In other words, a defect that was cleared with a repair action.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool IsRepaired
        {
            get
            {
                return EnumUtil.ToEnum<ModelEnums.DefectState>(this.CurrentInspectionPointState, ModelEnums.DefectState.NODEFECT) == ModelEnums.DefectState.NODEFECT &&
                        EnumUtil.ToEnum<ModelEnums.DefectState>(this.PreviousInspectionPointState, ModelEnums.DefectState.NODEFECT) != ModelEnums.DefectState.NODEFECT &&
                        !String.IsNullOrEmpty(this.MechanicRepairAction);
            }
        }


        #region Transitory Methods
        /// <summary>
        /// Previous state, mechanic action, Active and images are not copied. On the copy,
        /// IsRepaired is therefore always false, and CumulativeDefectState depends only on the
        /// current state.
        /// </summary>
        public InspectionPoint FromXml(InspectionPoint inspectionPoint, string parentId)
        {
            return new InspectionPoint
            {
                ParentId = parentId,
                Name = inspectionPoint.Name,
                CurrentInspectionPointState = inspectionPoint.CurrentInspectionPointState,
                DriverNoteRecord = inspectionPoint.DriverNoteRecord,
                RepairNoteRecord = inspectionPoint.RepairNoteRecord,
                InspectionPointID = inspectionPoint.InspectionPointID
            };
        }
        #endregion
    }
}
