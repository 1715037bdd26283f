#pragma warning disable 1591

namespace Ralbebex.Mobile.UiControls.Droid {
	
	
	/// <summary>Resource designer</summary>
	public partial class Resource {
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f090000
			public const int BlueLeftArrow = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int BlueRightArrow = 2131296257;
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f0b0000
			public const int layout_undo_row = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int linearLayoutLeftColumn = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int linearLayoutMiddleColumn = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int linearLayoutRightColumn = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int linearLayoutRightColumnUndo = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int listview_item_action_buttons = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int listview_item_buttonview = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int listview_item_layout = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int listview_item_leftToRightView = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int textViewUndo = 2131427337;
			
			// aapt resource value: 0x7f0b000a
			public const int textViewUndoTextDescription = 2131427338;
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f0d0000
			public const int swipe_listview_item_layout = 2131558400;
			
			private Layout() {
			}
		}
	}
}
#pragma warning restore 1591
