/*
 * View model for one follow-up definition (IFollowUpField): it holds child FormFieldViewModels and
 * links back to the field that opened it and to the value that chose it. Type, PId and OnSelect
 * write through to the entity and notify only on change, while ValueId writes through without
 * notifying. SetCorrectModel in FieldDataValueViewModel sets ParentField, ValueId and each child's
 * ParentFollowUp after construction.
 */
using Ralbebex.Mobile.FieldData.Entities;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Ui.FieldData.ViewModels
{
    public class FollowUpFieldViewModel : FieldDataBaseViewModel
    {
        public List<FormFieldViewModel> Fields;
        public FormFieldViewModel ParentField;

        public IFollowUpField Data { get; private set; }

        public FormFieldViewModel FirstFocusableField
        {
            get
            {
                // Returns the first child that can take focus itself or that has a focusable
                // value, or null when there is none.
                return Fields.FirstOrDefault(f => f.IsFieldFocusable || f.FocusableValue != null);
            }
        }

        public FormFieldViewModel GetFocusableFieldWithNoEmptyValues
        {
            get
            {
                return Fields.FirstOrDefault(f => f.IsFocusableWithNoEmptyValues);
            }
        }

        public string ParentId
        {
            get => this.Data.ParentId;
        }

        public string Type
        {
            get => this.Data.Type;
            set
            {
                if (value != this.Data.Type)
                {
                    this.Data.Type = value;
                    OnPropertyChanged();
                }
            }
        }

        public string PId
        {
            get => this.Data.PId;
            set
            {
                if (value != this.Data.PId)
                {
                    this.Data.PId = value;
                    OnPropertyChanged();
                }
            }
        }

        public string OnSelect
        {
            get => this.Data.OnSelect;
            set
            {
                if (value != this.Data.OnSelect)
                {
                    this.Data.OnSelect = value;
                    OnPropertyChanged();
                }
            }
        }

        public string ValueId
        {
            get => this.Data.ValueId;
            set
            {
                if (value != this.Data.ValueId)
                {
                    this.Data.ValueId = value;
                }
            }
        }

        /// <summary>
        /// The page state comes from the opening field when one is set.
        /// </summary>
        public override bool IsCurrentPage => ParentField?.IsCurrentPage ?? base.IsCurrentPage;

        public FollowUpFieldViewModel(IUnityContainer container, IFollowUpField dbField, string ownerId)
        {
            OwnerId = ownerId;
            DatabaseId = dbField.Id;

            // The children get no parent form or owner here, and Data is assigned only after they
            // are built.
            Fields = FormFieldViewModel.CreateFields(dbField.Fields, ownerId, null, null);
            Data = dbField;
        }
    }
}
