/*
 * Holds the ActionButtons for one swipe row, built either from ready-made buttons or from
 * ButtonActionType values. The type-based constructors and AddButtonAction create each button
 * through ActionButton's type constructor and then sort the whole collection by SortOrder. As a
 * result, display order follows ButtonActionSortOrder rather than input order.
 */
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using Ralbebex.Mobile.UiControls.Enums;

namespace Ralbebex.Mobile.UiControls.SwipeElements
{
    public class ActionButtonCollection : CustomObservableCollection<ActionButton>, INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// A plain flag with no change notification; nothing in this class reads it.
        /// </summary>
        public bool AlwaysAllowSwipe { get; set; }

        #endregion

        /// <summary>
        /// The action types a swipe list compares a button's ActionType with.
        /// </summary>
        public static class ActionTypeEnum
        {
            public const int Undo = (int)ButtonActionType.UNDO;
        }

        #region Constructors



            /// <summary>
            /// Adds the given buttons in list order and does not sort them.
            /// </summary>
            public ActionButtonCollection(List<ActionButton> buttons)
            {
                this.AddRange(buttons);
            }

        public ActionButtonCollection(List<ButtonActionType> requiredButtons)
        {
            GetActionButtonCollection(requiredButtons);
        }

            /// <summary>
            /// Each call adds a new button, even for a type already present. Sorting is skipped
            /// when only one item is held, since a single item is already in order.
            /// </summary>
            public void AddButtonAction(ButtonActionType buttonAction)
            {
                this.Add(new ActionButton(buttonAction));

                if (this.Count > 1)
                {
                    this.Sort(p => p.SortOrder);
                }
            }

            /// <summary>
            /// Copies the params array into a list so it can reuse the list helper; a null array
            /// leaves the collection empty.
            /// </summary>
            public ActionButtonCollection(params ButtonActionType[] buttonActions)
            {
                if (buttonActions != null)
                {
                    List<ButtonActionType> list = new List<ButtonActionType>();
                    foreach (var buttonAction in buttonActions)
                    {
                        list.Add(buttonAction);
                    }
                    GetActionButtonCollection(list);
                }
            }
        #endregion

        #region private helpers
        void GetActionButtonCollection(List<ButtonActionType> requiredButtons)
        {
            foreach (ButtonActionType btnType in requiredButtons)
            {
                this.Add(new ActionButton(btnType));
            }

            this.Sort(p => p.SortOrder);
        }

        #endregion
    }
}
