#pragma warning disable 1591

namespace Ralbebex.Mobile.Android.Ui {
	
	
	/// <summary>Resource designer</summary>
	public partial class Resource {
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f080000
			public const int action_search = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int action_void = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int actual_path = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int adjust_item = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int appicon = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int asset_dolly = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int asset_tractor = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int asset_trailer = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int bad = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int bad_last = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int bad_simple = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int blank = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int blankimage = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int blueleftarrow = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int bluerightarrow = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int box = 2131230735;
			
			// aapt resource value: 0x7f080010
			public const int boxplus = 2131230736;
			
			// aapt resource value: 0x7f080011
			public const int cameraplus = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int cart_load = 2131230738;
			
			// aapt resource value: 0x7f080013
			public const int cart_unload = 2131230739;
			
			// aapt resource value: 0x7f080014
			public const int checkmark = 2131230740;
			
			// aapt resource value: 0x7f080015
			public const int close_item = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int comm_message = 2131230742;
			
			// aapt resource value: 0x7f080017
			public const int crossmark = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int dashboard = 2131230744;
			
			// aapt resource value: 0x7f080019
			public const int delete = 2131230745;
			
			// aapt resource value: 0x7f08001a
			public const int deleted = 2131230746;
			
			// aapt resource value: 0x7f08001b
			public const int delivery = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public const int delivery_checked = 2131230748;
			
			// aapt resource value: 0x7f08001d
			public const int delivery_scan = 2131230749;
			
			// aapt resource value: 0x7f08001e
			public const int depot = 2131230750;
			
			// aapt resource value: 0x7f08001f
			public const int depot_end = 2131230751;
			
			// aapt resource value: 0x7f080020
			public const int depot_recharge = 2131230752;
			
			// aapt resource value: 0x7f080021
			public const int depot_recharge_added = 2131230753;
			
			// aapt resource value: 0x7f080022
			public const int depot_recharge_deleted = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int depot_start = 2131230755;
			
			// aapt resource value: 0x7f080024
			public const int depotsolid = 2131230756;
			
			// aapt resource value: 0x7f080025
			public const int depotsolid_checked = 2131230757;
			
			// aapt resource value: 0x7f080026
			public const int disclosure = 2131230758;
			
			// aapt resource value: 0x7f080027
			public const int doubleendeddelivery = 2131230759;
			
			// aapt resource value: 0x7f080028
			public const int doubleendeddeliveryplus = 2131230760;
			
			// aapt resource value: 0x7f080029
			public const int doubleendedpickup = 2131230761;
			
			// aapt resource value: 0x7f08002a
			public const int doubleendedpickupplus = 2131230762;
			
			// aapt resource value: 0x7f08002b
			public const int down_active = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public const int down_disabled = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int down_inactive = 2131230765;
			
			// aapt resource value: 0x7f08002e
			public const int DualIcon = 2131230766;
			
			// aapt resource value: 0x7f08002f
			public const int DualIconSilhouette = 2131230767;
			
			// aapt resource value: 0x7f080030
			public const int empty = 2131230768;
			
			// aapt resource value: 0x7f080031
			public const int empty_simple = 2131230769;
			
			// aapt resource value: 0x7f080032
			public const int exception = 2131230770;
			
			// aapt resource value: 0x7f080033
			public const int fd_add = 2131230771;
			
			// aapt resource value: 0x7f080034
			public const int fd_camera = 2131230772;
			
			// aapt resource value: 0x7f080035
			public const int fd_followup = 2131230773;
			
			// aapt resource value: 0x7f080036
			public const int fd_forward = 2131230774;
			
			// aapt resource value: 0x7f080037
			public const int fd_gallery = 2131230775;
			
			// aapt resource value: 0x7f080038
			public const int fd_remove = 2131230776;
			
			// aapt resource value: 0x7f080039
			public const int fd_sign = 2131230777;
			
			// aapt resource value: 0x7f08003a
			public const int field_indicator = 2131230778;
			
			// aapt resource value: 0x7f08003b
			public const int fielddata = 2131230779;
			
			// aapt resource value: 0x7f08003c
			public const int fit_route = 2131230780;
			
			// aapt resource value: 0x7f08003d
			public const int gear = 2131230781;
			
			// aapt resource value: 0x7f08003e
			public const int gear_plus = 2131230782;
			
			// aapt resource value: 0x7f08003f
			public const int genericbutton = 2131230783;
			
			// aapt resource value: 0x7f080040
			public const int geotab_grey_small = 2131230784;
			
			// aapt resource value: 0x7f080041
			public const int good = 2131230785;
			
			// aapt resource value: 0x7f080042
			public const int good_last = 2131230786;
			
			// aapt resource value: 0x7f080043
			public const int good_simple = 2131230787;
			
			// aapt resource value: 0x7f080044
			public const int help = 2131230788;
			
			// aapt resource value: 0x7f080045
			public const int ic_action = 2131230789;
			
			// aapt resource value: 0x7f080046
			public const int ic_action_accept = 2131230790;
			
			// aapt resource value: 0x7f080047
			public const int ic_action_cancel = 2131230791;
			
			// aapt resource value: 0x7f080048
			public const int ic_action_cancel_white = 2131230792;
			
			// aapt resource value: 0x7f080049
			public const int ic_action_drop_icon = 2131230793;
			
			// aapt resource value: 0x7f08004a
			public const int ic_action_error = 2131230794;
			
			// aapt resource value: 0x7f08004b
			public const int ic_action_event = 2131230795;
			
			// aapt resource value: 0x7f08004c
			public const int ic_action_forward = 2131230796;
			
			// aapt resource value: 0x7f08004d
			public const int ic_action_next_item = 2131230797;
			
			// aapt resource value: 0x7f08004e
			public const int ic_action_next_item_white = 2131230798;
			
			// aapt resource value: 0x7f08004f
			public const int ic_action_previous_item = 2131230799;
			
			// aapt resource value: 0x7f080050
			public const int ic_action_previous_item_white = 2131230800;
			
			// aapt resource value: 0x7f080051
			public const int ic_action_select_all = 2131230801;
			
			// aapt resource value: 0x7f080052
			public const int ic_action_settings = 2131230802;
			
			// aapt resource value: 0x7f080053
			public const int ic_action_time = 2131230803;
			
			// aapt resource value: 0x7f080054
			public const int ic_action_undo = 2131230804;
			
			// aapt resource value: 0x7f080055
			public const int ic_action_warning = 2131230805;
			
			// aapt resource value: 0x7f080056
			public const int ic_down = 2131230806;
			
			// aapt resource value: 0x7f080057
			public const int ic_up = 2131230807;
			
			// aapt resource value: 0x7f080058
			public const int Icon = 2131230808;
			
			// aapt resource value: 0x7f080059
			public const int icon_checkbox = 2131230809;
			
			// aapt resource value: 0x7f08005a
			public const int icon_checkbox_disabled = 2131230810;
			
			// aapt resource value: 0x7f08005b
			public const int icon_checkbox_unchecked = 2131230811;
			
			// aapt resource value: 0x7f08005c
			public const int icon_checkbox_unchecked_disabled = 2131230812;
			
			// aapt resource value: 0x7f08005d
			public const int IconSilhouette = 2131230813;
			
			// aapt resource value: 0x7f08005e
			public const int itemcount = 2131230814;
			
			// aapt resource value: 0x7f08005f
			public const int itemsinjob = 2131230815;
			
			// aapt resource value: 0x7f080060
			public const int job_checked_item = 2131230816;
			
			// aapt resource value: 0x7f080061
			public const int job_de_delivery_item = 2131230817;
			
			// aapt resource value: 0x7f080062
			public const int job_de_pickup_item = 2131230818;
			
			// aapt resource value: 0x7f080063
			public const int job_delivery = 2131230819;
			
			// aapt resource value: 0x7f080064
			public const int job_delivery_item = 2131230820;
			
			// aapt resource value: 0x7f080065
			public const int job_mt_delivery_item = 2131230821;
			
			// aapt resource value: 0x7f080066
			public const int job_mt_pickup_item = 2131230822;
			
			// aapt resource value: 0x7f080067
			public const int job_pickup = 2131230823;
			
			// aapt resource value: 0x7f080068
			public const int job_pickup_item = 2131230824;
			
			// aapt resource value: 0x7f080069
			public const int key_icon = 2131230825;
			
			// aapt resource value: 0x7f08006a
			public const int link = 2131230826;
			
			// aapt resource value: 0x7f08006b
			public const int list = 2131230827;
			
			// aapt resource value: 0x7f08006c
			public const int mainmenu_about = 2131230828;
			
			// aapt resource value: 0x7f08006d
			public const int mainmenu_activate = 2131230829;
			
			// aapt resource value: 0x7f08006e
			public const int mainmenu_comm = 2131230830;
			
			// aapt resource value: 0x7f08006f
			public const int mainmenu_dotts = 2131230831;
			
			// aapt resource value: 0x7f080070
			public const int mainmenu_gps = 2131230832;
			
			// aapt resource value: 0x7f080071
			public const int mainmenu_login = 2131230833;
			
			// aapt resource value: 0x7f080072
			public const int mainmenu_route = 2131230834;
			
			// aapt resource value: 0x7f080073
			public const int mainmenu_verifyphonenumber = 2131230835;
			
			// aapt resource value: 0x7f080074
			public const int map_icon = 2131230836;
			
			// aapt resource value: 0x7f080075
			public const int map_stop_arrived = 2131230837;
			
			// aapt resource value: 0x7f080076
			public const int map_stop_completed = 2131230838;
			
			// aapt resource value: 0x7f080077
			public const int map_stop_enroute = 2131230839;
			
			// aapt resource value: 0x7f080078
			public const int map_stop_missed = 2131230840;
			
			// aapt resource value: 0x7f080079
			public const int map_stop_multiple = 2131230841;
			
			// aapt resource value: 0x7f08007a
			public const int map_stop_pending = 2131230842;
			
			// aapt resource value: 0x7f08007b
			public const int map_stop_skipped = 2131230843;
			
			// aapt resource value: 0x7f08007c
			public const int multitaskdelivery = 2131230844;
			
			// aapt resource value: 0x7f08007d
			public const int multitaskdeliveryplus = 2131230845;
			
			// aapt resource value: 0x7f08007e
			public const int multitaskpickup = 2131230846;
			
			// aapt resource value: 0x7f08007f
			public const int multitaskpickupplus = 2131230847;
			
			// aapt resource value: 0x7f080080
			public const int next = 2131230848;
			
			// aapt resource value: 0x7f080081
			public const int nosignature = 2131230849;
			
			// aapt resource value: 0x7f080082
			public const int note = 2131230850;
			
			// aapt resource value: 0x7f080083
			public const int note_green = 2131230851;
			
			// aapt resource value: 0x7f080084
			public const int pallet = 2131230852;
			
			// aapt resource value: 0x7f080085
			public const int pallet_broken = 2131230853;
			
			// aapt resource value: 0x7f080086
			public const int pallet_checked = 2131230854;
			
			// aapt resource value: 0x7f080087
			public const int pallet_scan = 2131230855;
			
			// aapt resource value: 0x7f080088
			public const int pending_path = 2131230856;
			
			// aapt resource value: 0x7f080089
			public const int phone_call = 2131230857;
			
			// aapt resource value: 0x7f08008a
			public const int pickup = 2131230858;
			
			// aapt resource value: 0x7f08008b
			public const int pickup_scan = 2131230859;
			
			// aapt resource value: 0x7f08008c
			public const int previous = 2131230860;
			
			// aapt resource value: 0x7f08008d
			public const int question = 2131230861;
			
			// aapt resource value: 0x7f08008e
			public const int ralbebex_logo = 2131230862;
			
			// aapt resource value: 0x7f08008f
			public const int receipt = 2131230863;
			
			// aapt resource value: 0x7f080090
			public const int revisit = 2131230864;
			
			// aapt resource value: 0x7f080091
			public const int scan = 2131230865;
			
			// aapt resource value: 0x7f080092
			public const int scanbluewl = 2131230866;
			
			// aapt resource value: 0x7f080093
			public const int sendingdevice = 2131230867;
			
			// aapt resource value: 0x7f080094
			public const int serviced_path = 2131230868;
			
			// aapt resource value: 0x7f080095
			public const int stop = 2131230869;
			
			// aapt resource value: 0x7f080096
			public const int stop_add = 2131230870;
			
			// aapt resource value: 0x7f080097
			public const int stop_added = 2131230871;
			
			// aapt resource value: 0x7f080098
			public const int stop_arrived = 2131230872;
			
			// aapt resource value: 0x7f080099
			public const int stop_checked = 2131230873;
			
			// aapt resource value: 0x7f08009a
			public const int stop_enroute = 2131230874;
			
			// aapt resource value: 0x7f08009b
			public const int stop_missed = 2131230875;
			
			// aapt resource value: 0x7f08009c
			public const int stop_moved_down = 2131230876;
			
			// aapt resource value: 0x7f08009d
			public const int stop_moved_up = 2131230877;
			
			// aapt resource value: 0x7f08009e
			public const int stop_skip = 2131230878;
			
			// aapt resource value: 0x7f08009f
			public const int timer = 2131230879;
			
			// aapt resource value: 0x7f0800a0
			public const int transfer = 2131230880;
			
			// aapt resource value: 0x7f0800a1
			public const int truck = 2131230881;
			
			// aapt resource value: 0x7f0800a2
			public const int truckempty = 2131230882;
			
			// aapt resource value: 0x7f0800a3
			public const int up_active = 2131230883;
			
			// aapt resource value: 0x7f0800a4
			public const int up_disabled = 2131230884;
			
			// aapt resource value: 0x7f0800a5
			public const int up_inactive = 2131230885;
			
			// aapt resource value: 0x7f0800a6
			public const int warning = 2131230886;
			
			// aapt resource value: 0x7f0800a7
			public const int warning_last = 2131230887;
			
			// aapt resource value: 0x7f0800a8
			public const int warning_simple = 2131230888;
			
			private Drawable() {
			}
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f0f0000
			public const int masterlink_bad = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int masterlink_complete = 2131689473;
			
			// aapt resource value: 0x7f0f0002
			public const int masterlink_good = 2131689474;
			
			private Raw() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f130000
			public const int app_name = 2131951616;
			
			// aapt resource value: 0x7f130001
			public const int butOk = 2131951617;
			
			private String() {
			}
		}
		
		public partial class Styleable {
		public static int[] ActionBar;
		public static int[] ActionBarLayout;
		public static int[] ActionMenuItemView;
		public static int[] ActionMenuView;
		public static int[] ActionMode;
		public static int[] ActivityChooserView;
		public static int[] AlertDialog;
		public static int[] AnimatedStateListDrawableCompat;
		public static int[] AnimatedStateListDrawableItem;
		public static int[] AnimatedStateListDrawableTransition;
		public static int[] AppBarLayout;
		public static int[] AppBarLayoutStates;
		public static int[] AppBarLayout_Layout;
		public static int[] AppCompatImageView;
		public static int[] AppCompatSeekBar;
		public static int[] AppCompatTextHelper;
		public static int[] AppCompatTextView;
		public static int[] AppCompatTheme;
		public static int[] BottomAppBar;
		public static int[] BottomNavigationView;
		public static int[] BottomSheetBehavior_Layout;
		public static int[] ButtonBarLayout;
		public static int[] CardView;
		public static int[] Chip;
		public static int[] ChipGroup;
		public static int[] CirclePageIndicator;
		public static int[] CollapsingToolbarLayout;
		public static int[] CollapsingToolbarLayout_Layout;
		public static int[] ColorStateListItem;
		public static int[] CompoundButton;
		public static int[] CoordinatorLayout;
		public static int[] CoordinatorLayout_Layout;
		public static int[] DesignTheme;
		public static int[] DrawerArrowToggle;
		public static int[] FloatingActionButton;
		public static int[] FloatingActionButton_Behavior_Layout;
		public static int[] FlowLayout;
		public static int[] FontFamily;
		public static int[] FontFamilyFont;
		public static int[] ForegroundLinearLayout;
		public static int[] GradientColor;
		public static int[] GradientColorItem;
		public static int[] ItemsViewRendererTheme;
		public static int[] LinearLayoutCompat;
		public static int[] LinearLayoutCompat_Layout;
		public static int[] ListPopupWindow;
		public static int[] LoadingImageView;
		public static int[] MaterialButton;
		public static int[] MaterialCardView;
		public static int[] MaterialComponentsTheme;
		public static int[] MenuGroup;
		public static int[] MenuItem;
		public static int[] MenuView;
		public static int[] NavigationView;
		public static int[] PopupWindow;
		public static int[] PopupWindowBackgroundState;
		public static int[] PreferenceView;
		public static int[] ProgressWheel;
		public static int[] RecycleListView;
		public static int[] RecyclerView;
		public static int[] ScrimInsetsFrameLayout;
		public static int[] ScrollingViewBehavior_Layout;
		public static int[] SearchView;
		public static int[] SignaturePadView;
		public static int[] SignInButton;
		public static int[] Snackbar;
		public static int[] SnackbarLayout;
		public static int[] Spinner;
		public static int[] StateListDrawable;
		public static int[] StateListDrawableItem;
		public static int[] SwitchCompat;
		public static int[] TabItem;
		public static int[] TabLayout;
		public static int[] TextAppearance;
		public static int[] TextInputLayout;
		public static int[] ThemeEnforcement;
		public static int[] Toolbar;
		public static int[] View;
		public static int[] ViewBackgroundHelper;
		public static int[] ViewPagerIndicator;
		public static int[] ViewStubCompat;
		
			static Styleable() {
				ActionBar = new int[] {
						2130968637,
						2130968638,
						2130968639,
						2130968743,
						2130968744,
						2130968745,
						2130968746,
						2130968747,
						2130968748,
						2130968762,
						2130968767,
						2130968768,
						2130968779,
						2130968821,
						2130968826,
						2130968831,
						2130968832,
						2130968834,
						2130968846,
						2130968856,
						2130968891,
						2130968903,
						2130968920,
						2130968924,
						2130968925,
						2130968978,
						2130968981,
						2130969050,
						2130969060};
				ActionBarLayout = new int[] {
						16842931};
				ActionMenuItemView = new int[] {
						16843071};
				ActionMenuView = new int[] {
						-1};
				ActionMode = new int[] {
						2130968637,
						2130968638,
						2130968722,
						2130968821,
						2130968981,
						2130969060};
				ActivityChooserView = new int[] {
						2130968784,
						2130968847};
				AlertDialog = new int[] {
						16842994,
						2130968670,
						2130968671,
						2130968882,
						2130968883,
						2130968900,
						2130968948,
						2130968955};
				AnimatedStateListDrawableCompat = new int[] {
						16843036,
						16843156,
						16843157,
						16843158,
						16843532,
						16843533};
				AnimatedStateListDrawableItem = new int[] {
						16842960,
						16843161};
				AnimatedStateListDrawableTransition = new int[] {
						16843161,
						16843849,
						16843850,
						16843851};
				AppBarLayout = new int[] {
						16842964,
						16843919,
						16844096,
						2130968779,
						2130968785,
						2130968877};
				AppBarLayoutStates = new int[] {
						2130968968,
						2130968969,
						2130968970,
						2130968971};
				AppBarLayout_Layout = new int[] {
						2130968875,
						2130968876};
				AppCompatImageView = new int[] {
						16843033,
						2130968965,
						2130969048,
						2130969049};
				AppCompatSeekBar = new int[] {
						16843074,
						2130969045,
						2130969046,
						2130969047};
				AppCompatTextHelper = new int[] {
						16842804,
						16843117,
						16843118,
						16843119,
						16843120,
						16843666,
						16843667};
				AppCompatTextView = new int[] {
						16842804,
						2130968632,
						2130968633,
						2130968634,
						2130968635,
						2130968636,
						2130968804,
						2130968807,
						2130968864,
						2130968878,
						2130969013};
				AppCompatTheme = new int[] {
						16842839,
						16842926,
						2130968576,
						2130968577,
						2130968578,
						2130968579,
						2130968580,
						2130968581,
						2130968582,
						2130968583,
						2130968584,
						2130968585,
						2130968586,
						2130968587,
						2130968588,
						2130968590,
						2130968591,
						2130968592,
						2130968593,
						2130968594,
						2130968595,
						2130968596,
						2130968597,
						2130968598,
						2130968599,
						2130968600,
						2130968601,
						2130968602,
						2130968603,
						2130968604,
						2130968605,
						2130968606,
						2130968609,
						2130968622,
						2130968623,
						2130968624,
						2130968625,
						2130968631,
						2130968650,
						2130968664,
						2130968665,
						2130968666,
						2130968667,
						2130968668,
						2130968673,
						2130968674,
						2130968687,
						2130968692,
						2130968729,
						2130968730,
						2130968731,
						2130968732,
						2130968733,
						2130968734,
						2130968735,
						2130968736,
						2130968737,
						2130968740,
						2130968755,
						2130968764,
						2130968765,
						2130968766,
						2130968769,
						2130968771,
						2130968774,
						2130968775,
						2130968776,
						2130968777,
						2130968778,
						2130968831,
						2130968845,
						2130968880,
						2130968881,
						2130968884,
						2130968885,
						2130968886,
						2130968887,
						2130968888,
						2130968889,
						2130968890,
						2130968911,
						2130968912,
						2130968913,
						2130968919,
						2130968921,
						2130968928,
						2130968929,
						2130968930,
						2130968931,
						2130968940,
						2130968941,
						2130968942,
						2130968943,
						2130968962,
						2130968963,
						2130968985,
						2130969024,
						2130969025,
						2130969026,
						2130969027,
						2130969029,
						2130969030,
						2130969031,
						2130969032,
						2130969035,
						2130969036,
						2130969062,
						2130969063,
						2130969064,
						2130969065,
						2130969072,
						2130969083,
						2130969084,
						2130969085,
						2130969086,
						2130969087,
						2130969088,
						2130969089,
						2130969090,
						2130969091,
						2130969092};
				BottomAppBar = new int[] {
						2130968640,
						2130968793,
						2130968794,
						2130968795,
						2130968796,
						2130968827};
				BottomNavigationView = new int[] {
						2130968779,
						2130968850,
						2130968852,
						2130968854,
						2130968855,
						2130968859,
						2130968860,
						2130968861,
						2130968863,
						2130968899};
				BottomSheetBehavior_Layout = new int[] {
						2130968644,
						2130968645,
						2130968647,
						2130968648};
				ButtonBarLayout = new int[] {
						2130968626};
				CardView = new int[] {
						16843071,
						16843072,
						2130968680,
						2130968681,
						2130968682,
						2130968683,
						2130968684,
						2130968685,
						2130968749,
						2130968750,
						2130968751,
						2130968752,
						2130968753};
				Chip = new int[] {
						16842804,
						16842923,
						16843039,
						16843087,
						16843237,
						2130968689,
						2130968690,
						2130968691,
						2130968693,
						2130968694,
						2130968695,
						2130968697,
						2130968698,
						2130968699,
						2130968700,
						2130968701,
						2130968702,
						2130968707,
						2130968708,
						2130968709,
						2130968715,
						2130968716,
						2130968717,
						2130968718,
						2130968719,
						2130968720,
						2130968721,
						2130968825,
						2130968835,
						2130968839,
						2130968933,
						2130968946,
						2130969037,
						2130969039};
				ChipGroup = new int[] {
						2130968688,
						2130968703,
						2130968704,
						2130968705,
						2130968956,
						2130968957};
				CirclePageIndicator = new int[] {
						2130969074,
						2130969076,
						2130969077,
						2130969078,
						2130969079,
						2130969080,
						2130969081,
						2130969082};
				CollapsingToolbarLayout = new int[] {
						2130968725,
						2130968726,
						2130968754,
						2130968786,
						2130968787,
						2130968788,
						2130968789,
						2130968790,
						2130968791,
						2130968792,
						2130968935,
						2130968937,
						2130968973,
						2130969050,
						2130969051,
						2130969061};
				CollapsingToolbarLayout_Layout = new int[] {
						2130968870,
						2130968871};
				ColorStateListItem = new int[] {
						16843173,
						16843551,
						2130968627};
				CompoundButton = new int[] {
						16843015,
						2130968675,
						2130968676};
				CoordinatorLayout = new int[] {
						2130968862,
						2130968972};
				CoordinatorLayout_Layout = new int[] {
						16842931,
						2130968867,
						2130968868,
						2130968869,
						2130968872,
						2130968873,
						2130968874};
				DesignTheme = new int[] {
						2130968653,
						2130968654};
				DrawerArrowToggle = new int[] {
						2130968629,
						2130968630,
						2130968642,
						2130968728,
						2130968772,
						2130968818,
						2130968961,
						2130969041};
				FloatingActionButton = new int[] {
						2130968640,
						2130968641,
						2130968649,
						2130968779,
						2130968797,
						2130968798,
						2130968825,
						2130968833,
						2130968897,
						2130968923,
						2130968933,
						2130968946,
						2130969071};
				FloatingActionButton_Behavior_Layout = new int[] {
						2130968643};
				FlowLayout = new int[] {
						2130968857,
						2130968879};
				FontFamily = new int[] {
						2130968808,
						2130968809,
						2130968810,
						2130968811,
						2130968812,
						2130968813};
				FontFamilyFont = new int[] {
						16844082,
						16844083,
						16844095,
						16844143,
						16844144,
						2130968806,
						2130968814,
						2130968815,
						2130968816,
						2130969070};
				ForegroundLinearLayout = new int[] {
						16843017,
						16843264,
						2130968817};
				GradientColor = new int[] {
						16843165,
						16843166,
						16843169,
						16843170,
						16843171,
						16843172,
						16843265,
						16843275,
						16844048,
						16844049,
						16844050,
						16844051};
				GradientColorItem = new int[] {
						16843173,
						16844052};
				ItemsViewRendererTheme = new int[] {
						2130968727};
				LinearLayoutCompat = new int[] {
						16842927,
						16842948,
						16843046,
						16843047,
						16843048,
						2130968768,
						2130968770,
						2130968898,
						2130968945};
				LinearLayoutCompat_Layout = new int[] {
						16842931,
						16842996,
						16842997,
						16843137};
				ListPopupWindow = new int[] {
						16843436,
						16843437};
				LoadingImageView = new int[] {
						2130968711,
						2130968843,
						2130968844};
				MaterialButton = new int[] {
						16843191,
						16843192,
						16843193,
						16843194,
						2130968640,
						2130968641,
						2130968757,
						2130968834,
						2130968836,
						2130968837,
						2130968838,
						2130968840,
						2130968841,
						2130968933,
						2130968974,
						2130968975};
				MaterialCardView = new int[] {
						2130968974,
						2130968975};
				MaterialComponentsTheme = new int[] {
						2130968653,
						2130968654,
						2130968696,
						2130968706,
						2130968710,
						2130968729,
						2130968730,
						2130968736,
						2130968737,
						2130968739,
						2130968778,
						2130968805,
						2130968893,
						2130968894,
						2130968904,
						2130968936,
						2130968958,
						2130969009,
						2130969014,
						2130969015,
						2130969016,
						2130969017,
						2130969018,
						2130969019,
						2130969020,
						2130969021,
						2130969022,
						2130969023,
						2130969028,
						2130969033,
						2130969034,
						2130969038};
				MenuGroup = new int[] {
						16842766,
						16842960,
						16843156,
						16843230,
						16843231,
						16843232};
				MenuItem = new int[] {
						16842754,
						16842766,
						16842960,
						16843014,
						16843156,
						16843230,
						16843231,
						16843233,
						16843234,
						16843235,
						16843236,
						16843237,
						16843375,
						2130968589,
						2130968607,
						2130968608,
						2130968628,
						2130968742,
						2130968840,
						2130968841,
						2130968905,
						2130968944,
						2130969066};
				MenuView = new int[] {
						16842926,
						16843052,
						16843053,
						16843054,
						16843055,
						16843056,
						16843057,
						2130968922,
						2130968976};
				NavigationView = new int[] {
						16842964,
						16842973,
						16843039,
						2130968779,
						2130968820,
						2130968850,
						2130968851,
						2130968853,
						2130968855,
						2130968858,
						2130968861,
						2130968899};
				PopupWindow = new int[] {
						16843126,
						16843465,
						2130968906};
				PopupWindowBackgroundState = new int[] {
						2130968967};
				PreferenceView = new int[] {
						16842804,
						16843233,
						16843240,
						16843241,
						16843242};
				ProgressWheel = new int[] {
						2130968610,
						2130968611,
						2130968612,
						2130968613,
						2130968614,
						2130968615,
						2130968616,
						2130968617,
						2130968618,
						2130968619,
						2130968620,
						2130968621};
				RecycleListView = new int[] {
						2130968907,
						2130968910};
				RecyclerView = new int[] {
						16842948,
						16842993,
						2130968799,
						2130968800,
						2130968801,
						2130968802,
						2130968803,
						2130968866,
						2130968932,
						2130968960,
						2130968966};
				ScrimInsetsFrameLayout = new int[] {
						2130968848};
				ScrollingViewBehavior_Layout = new int[] {
						2130968646};
				SearchView = new int[] {
						16842970,
						16843039,
						16843296,
						16843364,
						2130968715,
						2130968741,
						2130968763,
						2130968819,
						2130968842,
						2130968865,
						2130968926,
						2130968927,
						2130968938,
						2130968939,
						2130968977,
						2130968982,
						2130969073};
				SignaturePadView = new int[] {
						2130968677,
						2130968678,
						2130968679,
						2130968712,
						2130968713,
						2130968714,
						2130968949,
						2130968950,
						2130968951,
						2130968952,
						2130968953,
						2130968954,
						2130968974,
						2130968975};
				SignInButton = new int[] {
						2130968672,
						2130968738,
						2130968934};
				Snackbar = new int[] {
						2130968958,
						2130968959};
				SnackbarLayout = new int[] {
						16843039,
						2130968779,
						2130968895};
				Spinner = new int[] {
						16842930,
						16843126,
						16843131,
						16843362,
						2130968920};
				StateListDrawable = new int[] {
						16843036,
						16843156,
						16843157,
						16843158,
						16843532,
						16843533};
				StateListDrawableItem = new int[] {
						16843161};
				SwitchCompat = new int[] {
						16843044,
						16843045,
						16843074,
						2130968947,
						2130968964,
						2130968983,
						2130968984,
						2130968986,
						2130969042,
						2130969043,
						2130969044,
						2130969067,
						2130969068,
						2130969069};
				TabItem = new int[] {
						16842754,
						16842994,
						16843087};
				TabLayout = new int[] {
						2130968987,
						2130968988,
						2130968989,
						2130968990,
						2130968991,
						2130968992,
						2130968993,
						2130968994,
						2130968995,
						2130968996,
						2130968997,
						2130968998,
						2130968999,
						2130969000,
						2130969001,
						2130969002,
						2130969003,
						2130969004,
						2130969005,
						2130969006,
						2130969007,
						2130969008,
						2130969010,
						2130969011,
						2130969012};
				TextAppearance = new int[] {
						16842901,
						16842902,
						16842903,
						16842904,
						16842906,
						16842907,
						16843105,
						16843106,
						16843107,
						16843108,
						16843692,
						2130968807,
						2130969013};
				TextInputLayout = new int[] {
						16842906,
						16843088,
						2130968655,
						2130968656,
						2130968657,
						2130968658,
						2130968659,
						2130968660,
						2130968661,
						2130968662,
						2130968663,
						2130968758,
						2130968759,
						2130968760,
						2130968761,
						2130968782,
						2130968783,
						2130968822,
						2130968823,
						2130968824,
						2130968828,
						2130968829,
						2130968830,
						2130968914,
						2130968915,
						2130968916,
						2130968917,
						2130968918};
				ThemeEnforcement = new int[] {
						16842804,
						2130968780,
						2130968781};
				Toolbar = new int[] {
						16842927,
						16843072,
						2130968669,
						2130968723,
						2130968724,
						2130968743,
						2130968744,
						2130968745,
						2130968746,
						2130968747,
						2130968748,
						2130968891,
						2130968892,
						2130968896,
						2130968901,
						2130968902,
						2130968920,
						2130968978,
						2130968979,
						2130968980,
						2130969050,
						2130969052,
						2130969053,
						2130969054,
						2130969055,
						2130969056,
						2130969057,
						2130969058,
						2130969059};
				View = new int[] {
						16842752,
						16842970,
						2130968908,
						2130968909,
						2130969040};
				ViewBackgroundHelper = new int[] {
						16842964,
						2130968640,
						2130968641};
				ViewPagerIndicator = new int[] {
						2130969075};
				ViewStubCompat = new int[] {
						16842960,
						16842994,
						16842995};
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f110000
			public const int filepaths = 2131886080;
			
			// aapt resource value: 0x7f110001
			public const int xamarin_essentials_fileprovider_file_paths = 2131886081;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
