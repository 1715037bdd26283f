/*
 * Payload for list gesture events; each publisher fills only the members it needs.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.UiControls.Events
{
    public class ClickEventArgs: EventArgs
    {
        public enum SwipeDirection
        {
            LEFTTORIGHT,
            RIGHTTOLEFT,
            /// <summary>
            /// None is -1. The mixed-case names are aliases, and Left has the same value as
            /// RIGHTTOLEFT, which is 1.
            /// </summary>
            None = -1,
            LeftToRight = LEFTTORIGHT,
            RightToLeft = RIGHTTOLEFT,
            Left = RIGHTTOLEFT
        }

        public Action Callback;

        public String Id { get; set; }
        public int ActionType { get; set; }
        public object Item { get; set; }
        public bool IsClicked { get; set; }
        public SwipeDirection Direction { get; set; }
    }
}
