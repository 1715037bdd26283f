/*
 * Lets the Android runtime turn Java class names in nineteen com/evsanix/datacapture/core packages
 * into managed types. RegisterPackages gives the runtime the package paths, each paired with one
 * lookup delegate. When the runtime calls a lookup_* method with a Java class name, that method
 * builds its package's table the first time it runs, caches it in the matching static field, and
 * passes it with the name to Lookup. Lookup gets the paired managed name from TypeManager and
 * loads it by reflection. It yields null when either step finds nothing.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	/// <summary>
	/// Has only static members, so a table lives for the rest of the process once it is built.
	/// </summary>
	internal class __TypeRegistrations {
		/// <summary>
		/// There is one cached table per package, and each stays null until its lookup method first
		/// runs. Each entry is one string that joins the slash-separated Java name and the dotted
		/// managed name with a colon.
		/// </summary>
		static string[] package_com_evsanix_datacapture_core_area_mappings;
		static string[] package_com_evsanix_datacapture_core_capture_mappings;
		static string[] package_com_evsanix_datacapture_core_capture_serialization_mappings;
		static string[] package_com_evsanix_datacapture_core_common_buffer_mappings;
		static string[] package_com_evsanix_datacapture_core_common_mappings;
		static string[] package_com_evsanix_datacapture_core_common_feedback_mappings;
		static string[] package_com_evsanix_datacapture_core_common_geometry_mappings;
		static string[] package_com_evsanix_datacapture_core_common_graphic_mappings;
		static string[] package_com_evsanix_datacapture_core_data_mappings;
		static string[] package_com_evsanix_datacapture_core_json_mappings;
		static string[] package_com_evsanix_datacapture_core_source_mappings;
		static string[] package_com_evsanix_datacapture_core_source_serialization_mappings;
		static string[] package_com_evsanix_datacapture_core_time_mappings;
		static string[] package_com_evsanix_datacapture_core_ui_animation_mappings;
		static string[] package_com_evsanix_datacapture_core_ui_control_mappings;
		static string[] package_com_evsanix_datacapture_core_ui_mappings;
		static string[] package_com_evsanix_datacapture_core_ui_serialization_mappings;
		static string[] package_com_evsanix_datacapture_core_ui_style_mappings;
		static string[] package_com_evsanix_datacapture_core_ui_viewfinder_mappings;

		/// <summary>
		/// Only registers the delegates and builds no table, so each table's cost is paid the first
		/// time its package is looked up. Names in these packages cannot reach this class until
		/// this call has been made.
		/// </summary>
		public static void RegisterPackages ()
		{
			// The package strings and the delegates are matched by position. For example, the
			// fifth string, com/evsanix/datacapture/core/common, goes with the fifth delegate,
			// lookup_com_evsanix_datacapture_core_common_package. Adding or removing a package in
			// one array without the same change at the same index in the other would pair names
			// with the wrong table. The order is not plain alphabetical (common/buffer comes
			// before common), but it is the same in both arrays.
			TypeManager.RegisterPackages (
					new [] {
						"com/evsanix/datacapture/core/area",
						"com/evsanix/datacapture/core/capture",
						"com/evsanix/datacapture/core/capture/serialization",
						"com/evsanix/datacapture/core/common/buffer",
						"com/evsanix/datacapture/core/common",
						"com/evsanix/datacapture/core/common/feedback",
						"com/evsanix/datacapture/core/common/geometry",
						"com/evsanix/datacapture/core/common/graphic",
						"com/evsanix/datacapture/core/data",
						"com/evsanix/datacapture/core/json",
						"com/evsanix/datacapture/core/source",
						"com/evsanix/datacapture/core/source/serialization",
						"com/evsanix/datacapture/core/time",
						"com/evsanix/datacapture/core/ui/animation",
						"com/evsanix/datacapture/core/ui/control",
						"com/evsanix/datacapture/core/ui",
						"com/evsanix/datacapture/core/ui/serialization",
						"com/evsanix/datacapture/core/ui/style",
						"com/evsanix/datacapture/core/ui/viewfinder",
					},
					new System.Converter<string, System.Type> [] {
						lookup_com_evsanix_datacapture_core_area_package,
						lookup_com_evsanix_datacapture_core_capture_package,
						lookup_com_evsanix_datacapture_core_capture_serialization_package,
						lookup_com_evsanix_datacapture_core_common_buffer_package,
						lookup_com_evsanix_datacapture_core_common_package,
						lookup_com_evsanix_datacapture_core_common_feedback_package,
						lookup_com_evsanix_datacapture_core_common_geometry_package,
						lookup_com_evsanix_datacapture_core_common_graphic_package,
						lookup_com_evsanix_datacapture_core_data_package,
						lookup_com_evsanix_datacapture_core_json_package,
						lookup_com_evsanix_datacapture_core_source_package,
						lookup_com_evsanix_datacapture_core_source_serialization_package,
						lookup_com_evsanix_datacapture_core_time_package,
						lookup_com_evsanix_datacapture_core_ui_animation_package,
						lookup_com_evsanix_datacapture_core_ui_control_package,
						lookup_com_evsanix_datacapture_core_ui_package,
						lookup_com_evsanix_datacapture_core_ui_serialization_package,
						lookup_com_evsanix_datacapture_core_ui_style_package,
						lookup_com_evsanix_datacapture_core_ui_viewfinder_package,
					});
		}

		/// <summary>
		/// Every lookup delegate uses this to turn a package table and a Java class name into a
		/// managed Type. For example, with the area table and
		/// com/evsanix/datacapture/core/area/RadiusLocationSelection, the table pairs that name
		/// with Evsanix.DataCapture.Core.Area.RadiusLocationSelection, which is the string handed
		/// to Type.GetType.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			// The result is either a managed type name or null, and the check on the next line
			// handles a Java name the table does not list.
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			// A name missing from the table gives null without using reflection at all.
			// Type.GetType with a name that is not assembly-qualified searches only the calling
			// assembly and the core library. It returns null instead of throwing, so a managed
			// name that matches no type there also ends as null.
			return t == null ? null : Type.GetType (t);
		}

		/// <summary>
		/// The first call fills the static field, and later calls reuse that same array. The
		/// $Companion entry pairs a Java inner class with a managed name that uses '/' for the
		/// nested part.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_area_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_area_mappings == null) {
				package_com_evsanix_datacapture_core_area_mappings = new string [] {
					"com/evsanix/datacapture/core/area/RadiusLocationSelection:Evsanix.DataCapture.Core.Area.RadiusLocationSelection",
					"com/evsanix/datacapture/core/area/RectangularLocationSelection:Evsanix.DataCapture.Core.Area.RectangularLocationSelection",
					"com/evsanix/datacapture/core/area/RectangularLocationSelection$Companion:Evsanix.DataCapture.Core.Area.RectangularLocationSelection/Companion",
				};
			}

			// Every lookup method ends this way, passing its own cached table to Lookup; the
			// methods differ only in their table contents.
			return Lookup (package_com_evsanix_datacapture_core_area_mappings, klass);
		}

		/// <summary>
		/// Eight entries. The $DefaultImpls classes, such as
		/// DataCaptureContextListener$DefaultImpls, pair with flat managed names like
		/// DataCaptureContextListenerDefaultImpls. The $Companion entries in the same table pair
		/// with nested names instead.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_capture_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_capture_mappings == null) {
				package_com_evsanix_datacapture_core_capture_mappings = new string [] {
					"com/evsanix/datacapture/core/capture/DataCaptureContext:Evsanix.DataCapture.Core.Capture.DataCaptureContext",
					"com/evsanix/datacapture/core/capture/DataCaptureContext$Companion:Evsanix.DataCapture.Core.Capture.DataCaptureContext/Companion",
					"com/evsanix/datacapture/core/capture/DataCaptureContextBuilder:Evsanix.DataCapture.Core.Capture.DataCaptureContextBuilder",
					"com/evsanix/datacapture/core/capture/DataCaptureContextFrameListener$DefaultImpls:Evsanix.DataCapture.Core.Capture.DataCaptureContextFrameListenerDefaultImpls",
					"com/evsanix/datacapture/core/capture/DataCaptureContextListener$DefaultImpls:Evsanix.DataCapture.Core.Capture.DataCaptureContextListenerDefaultImpls",
					"com/evsanix/datacapture/core/capture/DataCaptureContextSettings:Evsanix.DataCapture.Core.Capture.DataCaptureContextSettings",
					"com/evsanix/datacapture/core/capture/DataCaptureContextSettings$Companion:Evsanix.DataCapture.Core.Capture.DataCaptureContextSettings/Companion",
					"com/evsanix/datacapture/core/capture/DataCaptureVersion:Evsanix.DataCapture.Core.Capture.DataCaptureVersion",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_capture_mappings, klass);
		}

		/// <summary>
		/// Every name here sits in capture/serialization and none in capture itself, even though
		/// the paths start with the same text; each package's names live in exactly one table.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_capture_serialization_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_capture_serialization_mappings == null) {
				package_com_evsanix_datacapture_core_capture_serialization_mappings = new string [] {
					"com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializer:Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializer",
					"com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerListener$DefaultImpls:Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializerListenerDefaultImpls",
					"com/evsanix/datacapture/core/capture/serialization/DataCaptureContextDeserializerResult:Evsanix.DataCapture.Core.Capture.Serialization.DataCaptureContextDeserializerResult",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_capture_serialization_mappings, klass);
		}

		/// <summary>
		/// Single entry. The EncodingRange type is listed here under common/buffer, while
		/// EncodingRangeSerializer and EncodingRangeUtilsKt are listed under common/geometry.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_common_buffer_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_common_buffer_mappings == null) {
				package_com_evsanix_datacapture_core_common_buffer_mappings = new string [] {
					"com/evsanix/datacapture/core/common/buffer/EncodingRange:Evsanix.DataCapture.Core.Common.Buffer.EncodingRange",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_common_buffer_mappings, klass);
		}

		/// <summary>
		/// Each managed name mirrors its Java name inside Evsanix.DataCapture.Core.Common. A name
		/// absent here, such as com/evsanix/datacapture/core/common/Unknown, makes Lookup return
		/// null.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_common_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_common_mappings == null) {
				package_com_evsanix_datacapture_core_common_mappings = new string [] {
					"com/evsanix/datacapture/core/common/ContextStatus:Evsanix.DataCapture.Core.Common.ContextStatus",
					"com/evsanix/datacapture/core/common/ContextStatusSerializer:Evsanix.DataCapture.Core.Common.ContextStatusSerializer",
					"com/evsanix/datacapture/core/common/ContextStatusUtilsKt:Evsanix.DataCapture.Core.Common.ContextStatusUtilsKt",
					"com/evsanix/datacapture/core/common/Direction:Evsanix.DataCapture.Core.Common.Direction",
					"com/evsanix/datacapture/core/common/DirectionSerializer:Evsanix.DataCapture.Core.Common.DirectionSerializer",
					"com/evsanix/datacapture/core/common/DirectionUtilsKt:Evsanix.DataCapture.Core.Common.DirectionUtilsKt",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_common_mappings, klass);
		}

		/// <summary>
		/// Three types, each listed together with its $Companion, for six entries in all.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_common_feedback_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_common_feedback_mappings == null) {
				package_com_evsanix_datacapture_core_common_feedback_mappings = new string [] {
					"com/evsanix/datacapture/core/common/feedback/Feedback:Evsanix.DataCapture.Core.Common.Feedback.Feedback",
					"com/evsanix/datacapture/core/common/feedback/Feedback$Companion:Evsanix.DataCapture.Core.Common.Feedback.Feedback/Companion",
					"com/evsanix/datacapture/core/common/feedback/Sound:Evsanix.DataCapture.Core.Common.Feedback.Sound",
					"com/evsanix/datacapture/core/common/feedback/Sound$Companion:Evsanix.DataCapture.Core.Common.Feedback.Sound/Companion",
					"com/evsanix/datacapture/core/common/feedback/Vibration:Evsanix.DataCapture.Core.Common.Feedback.Vibration",
					"com/evsanix/datacapture/core/common/feedback/Vibration$Companion:Evsanix.DataCapture.Core.Common.Feedback.Vibration/Companion",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_common_feedback_mappings, klass);
		}

		/// <summary>
		/// This is the largest table, with 35 entries. Like every table in this class, it is in
		/// ordinal order of the Java name: Size2 comes before SizeWithAspect, and SizingMode is
		/// last. Lookup passes the whole array to TypeManager.LookupTypeMapping, so putting new
		/// entries at their sorted position keeps that order.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_common_geometry_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_common_geometry_mappings == null) {
				package_com_evsanix_datacapture_core_common_geometry_mappings = new string [] {
					"com/evsanix/datacapture/core/common/geometry/Anchor:Evsanix.DataCapture.Core.Common.Geometry.Anchor",
					"com/evsanix/datacapture/core/common/geometry/AnchorDeserializer:Evsanix.DataCapture.Core.Common.Geometry.AnchorDeserializer",
					"com/evsanix/datacapture/core/common/geometry/AnchorSerializer:Evsanix.DataCapture.Core.Common.Geometry.AnchorSerializer",
					"com/evsanix/datacapture/core/common/geometry/AnchorUtilsKt:Evsanix.DataCapture.Core.Common.Geometry.AnchorUtilsKt",
					"com/evsanix/datacapture/core/common/geometry/EncodingRangeSerializer:Evsanix.DataCapture.Core.Common.Geometry.EncodingRangeSerializer",
					"com/evsanix/datacapture/core/common/geometry/EncodingRangeUtilsKt:Evsanix.DataCapture.Core.Common.Geometry.EncodingRangeUtilsKt",
					"com/evsanix/datacapture/core/common/geometry/FloatWithUnit:Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnit",
					"com/evsanix/datacapture/core/common/geometry/FloatWithUnitSerializer:Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnitSerializer",
					"com/evsanix/datacapture/core/common/geometry/FloatWithUnitUtilsKt:Evsanix.DataCapture.Core.Common.Geometry.FloatWithUnitUtilsKt",
					"com/evsanix/datacapture/core/common/geometry/MarginsWithUnit:Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnit",
					"com/evsanix/datacapture/core/common/geometry/MarginsWithUnitSerializer:Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnitSerializer",
					"com/evsanix/datacapture/core/common/geometry/MarginsWithUnitUtilsKt:Evsanix.DataCapture.Core.Common.Geometry.MarginsWithUnitUtilsKt",
					"com/evsanix/datacapture/core/common/geometry/MeasureUnit:Evsanix.DataCapture.Core.Common.Geometry.MeasureUnit",
					"com/evsanix/datacapture/core/common/geometry/Point:Evsanix.DataCapture.Core.Common.Geometry.Point",
					"com/evsanix/datacapture/core/common/geometry/PointWithUnit:Evsanix.DataCapture.Core.Common.Geometry.PointWithUnit",
					"com/evsanix/datacapture/core/common/geometry/PointWithUnitDeserializer:Evsanix.DataCapture.Core.Common.Geometry.PointWithUnitDeserializer",
					"com/evsanix/datacapture/core/common/geometry/Quadrilateral:Evsanix.DataCapture.Core.Common.Geometry.Quadrilateral",
					"com/evsanix/datacapture/core/common/geometry/QuadrilateralDeserializer:Evsanix.DataCapture.Core.Common.Geometry.QuadrilateralDeserializer",
					"com/evsanix/datacapture/core/common/geometry/QuadrilateralSerializer:Evsanix.DataCapture.Core.Common.Geometry.QuadrilateralSerializer",
					"com/evsanix/datacapture/core/common/geometry/QuadrilateralUtilsKt:Evsanix.DataCapture.Core.Common.Geometry.QuadrilateralUtilsKt",
					"com/evsanix/datacapture/core/common/geometry/Rect:Evsanix.DataCapture.Core.Common.Geometry.Rect",
					"com/evsanix/datacapture/core/common/geometry/RectSerializer:Evsanix.DataCapture.Core.Common.Geometry.RectSerializer",
					"com/evsanix/datacapture/core/common/geometry/RectUtilsKt:Evsanix.DataCapture.Core.Common.Geometry.RectUtilsKt",
					"com/evsanix/datacapture/core/common/geometry/RectWithUnit:Evsanix.DataCapture.Core.Common.Geometry.RectWithUnit",
					"com/evsanix/datacapture/core/common/geometry/RectWithUnitSerializer:Evsanix.DataCapture.Core.Common.Geometry.RectWithUnitSerializer",
					"com/evsanix/datacapture/core/common/geometry/RectWithUnitUtilsKt:Evsanix.DataCapture.Core.Common.Geometry.RectWithUnitUtilsKt",
					"com/evsanix/datacapture/core/common/geometry/Size2:Evsanix.DataCapture.Core.Common.Geometry.Size2",
					"com/evsanix/datacapture/core/common/geometry/SizeWithAspect:Evsanix.DataCapture.Core.Common.Geometry.SizeWithAspect",
					"com/evsanix/datacapture/core/common/geometry/SizeWithAspectSerializer:Evsanix.DataCapture.Core.Common.Geometry.SizeWithAspectSerializer",
					"com/evsanix/datacapture/core/common/geometry/SizeWithAspectUtilsKt:Evsanix.DataCapture.Core.Common.Geometry.SizeWithAspectUtilsKt",
					"com/evsanix/datacapture/core/common/geometry/SizeWithUnit:Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnit",
					"com/evsanix/datacapture/core/common/geometry/SizeWithUnitAndAspect:Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnitAndAspect",
					"com/evsanix/datacapture/core/common/geometry/SizeWithUnitSerializer:Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnitSerializer",
					"com/evsanix/datacapture/core/common/geometry/SizeWithUnitUtilsKt:Evsanix.DataCapture.Core.Common.Geometry.SizeWithUnitUtilsKt",
					"com/evsanix/datacapture/core/common/geometry/SizingMode:Evsanix.DataCapture.Core.Common.Geometry.SizingMode",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_common_geometry_mappings, klass);
		}

		/// <summary>
		/// Three entries with no nested classes, so each managed name is a direct member of
		/// Evsanix.DataCapture.Core.Common.Graphic.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_common_graphic_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_common_graphic_mappings == null) {
				package_com_evsanix_datacapture_core_common_graphic_mappings = new string [] {
					"com/evsanix/datacapture/core/common/graphic/Channel:Evsanix.DataCapture.Core.Common.Graphic.Channel",
					"com/evsanix/datacapture/core/common/graphic/ImageBuffer:Evsanix.DataCapture.Core.Common.Graphic.ImageBuffer",
					"com/evsanix/datacapture/core/common/graphic/ImagePlane:Evsanix.DataCapture.Core.Common.Graphic.ImagePlane",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_common_graphic_mappings, klass);
		}

		/// <summary>
		/// One entry: com/evsanix/datacapture/core/data/Range pairs with
		/// Evsanix.DataCapture.Core.Data.Range, and any other name in this package yields null.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_data_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_data_mappings == null) {
				package_com_evsanix_datacapture_core_data_mappings = new string [] {
					"com/evsanix/datacapture/core/data/Range:Evsanix.DataCapture.Core.Data.Range",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_data_mappings, klass);
		}

		/// <summary>
		/// One entry, for JsonValue; no other name in the json package resolves through this table.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_json_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_json_mappings == null) {
				package_com_evsanix_datacapture_core_json_mappings = new string [] {
					"com/evsanix/datacapture/core/json/JsonValue:Evsanix.DataCapture.Core.Json.JsonValue",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_json_mappings, klass);
		}

		/// <summary>
		/// Camera$Companion$WhenMappings has two levels of nesting. Each '$' in the Java name
		/// matches a '/' in the managed name, giving Camera/Companion/WhenMappings. FrameSource and
		/// FrameSourceListener appear only through their $DefaultImpls entries, which are
		/// flattened.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_source_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_source_mappings == null) {
				package_com_evsanix_datacapture_core_source_mappings = new string [] {
					"com/evsanix/datacapture/core/source/Camera:Evsanix.DataCapture.Core.Source.Camera",
					"com/evsanix/datacapture/core/source/Camera$CameraApiVersion:Evsanix.DataCapture.Core.Source.Camera/CameraApiVersion",
					"com/evsanix/datacapture/core/source/Camera$Companion:Evsanix.DataCapture.Core.Source.Camera/Companion",
					"com/evsanix/datacapture/core/source/Camera$Companion$WhenMappings:Evsanix.DataCapture.Core.Source.Camera/Companion/WhenMappings",
					"com/evsanix/datacapture/core/source/CameraPosition:Evsanix.DataCapture.Core.Source.CameraPosition",
					"com/evsanix/datacapture/core/source/CameraPositionDeserializer:Evsanix.DataCapture.Core.Source.CameraPositionDeserializer",
					"com/evsanix/datacapture/core/source/CameraPositionSerializer:Evsanix.DataCapture.Core.Source.CameraPositionSerializer",
					"com/evsanix/datacapture/core/source/CameraPositionUtilsKt:Evsanix.DataCapture.Core.Source.CameraPositionUtilsKt",
					"com/evsanix/datacapture/core/source/CameraSettings:Evsanix.DataCapture.Core.Source.CameraSettings",
					"com/evsanix/datacapture/core/source/FrameSource$DefaultImpls:Evsanix.DataCapture.Core.Source.FrameSourceDefaultImpls",
					"com/evsanix/datacapture/core/source/FrameSourceListener$DefaultImpls:Evsanix.DataCapture.Core.Source.FrameSourceListenerDefaultImpls",
					"com/evsanix/datacapture/core/source/FrameSourceState:Evsanix.DataCapture.Core.Source.FrameSourceState",
					"com/evsanix/datacapture/core/source/FrameSourceStateSerializer:Evsanix.DataCapture.Core.Source.FrameSourceStateSerializer",
					"com/evsanix/datacapture/core/source/FrameSourceStateUtilsKt:Evsanix.DataCapture.Core.Source.FrameSourceStateUtilsKt",
					"com/evsanix/datacapture/core/source/TorchState:Evsanix.DataCapture.Core.Source.TorchState",
					"com/evsanix/datacapture/core/source/TorchStateDeserializer:Evsanix.DataCapture.Core.Source.TorchStateDeserializer",
					"com/evsanix/datacapture/core/source/TorchStateSerializer:Evsanix.DataCapture.Core.Source.TorchStateSerializer",
					"com/evsanix/datacapture/core/source/TorchStateUtilsKt:Evsanix.DataCapture.Core.Source.TorchStateUtilsKt",
					"com/evsanix/datacapture/core/source/VideoResolution:Evsanix.DataCapture.Core.Source.VideoResolution",
					"com/evsanix/datacapture/core/source/VideoResolutionDeserializer:Evsanix.DataCapture.Core.Source.VideoResolutionDeserializer",
					"com/evsanix/datacapture/core/source/VideoResolutionSerializer:Evsanix.DataCapture.Core.Source.VideoResolutionSerializer",
					"com/evsanix/datacapture/core/source/VideoResolutionUtilsKt:Evsanix.DataCapture.Core.Source.VideoResolutionUtilsKt",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_source_mappings, klass);
		}

		/// <summary>
		/// One entry, a flattened $DefaultImpls name like those in the capture table.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_source_serialization_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_source_serialization_mappings == null) {
				// The managed name does not have to follow the Evsanix.DataCapture namespaces used
				// elsewhere. This entry resolves into
				// Com.Evsanix.Datacapture.Core.Source.Serialization, and the string must match the
				// wrapper's actual namespace for Type.GetType to find it.
				package_com_evsanix_datacapture_core_source_serialization_mappings = new string [] {
					"com/evsanix/datacapture/core/source/serialization/FrameSourceDeserializerListener$DefaultImpls:Com.Evsanix.Datacapture.Core.Source.Serialization.FrameSourceDeserializerListenerDefaultImpls",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_source_serialization_mappings, klass);
		}

		static Type lookup_com_evsanix_datacapture_core_time_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_time_mappings == null) {
				// The Java package is core/time, but the managed type sits under
				// Com.Evsanix.Datacapture.Core.Internal.Sdk.Time. Renaming either side means
				// updating these strings.
				package_com_evsanix_datacapture_core_time_mappings = new string [] {
					"com/evsanix/datacapture/core/time/TimeInterval:Com.Evsanix.Datacapture.Core.Internal.Sdk.Time.TimeInterval",
					"com/evsanix/datacapture/core/time/TimeInterval$Companion:Com.Evsanix.Datacapture.Core.Internal.Sdk.Time.TimeInterval/Companion",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_time_mappings, klass);
		}

		/// <summary>
		/// Six entries. DynamicAnimation$ViewProperty is the only nested one and pairs with
		/// DynamicAnimation/ViewProperty.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_ui_animation_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_ui_animation_mappings == null) {
				package_com_evsanix_datacapture_core_ui_animation_mappings = new string [] {
					"com/evsanix/datacapture/core/ui/animation/DynamicAnimation:Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation",
					"com/evsanix/datacapture/core/ui/animation/DynamicAnimation$ViewProperty:Evsanix.DataCapture.Core.UI.Animation.DynamicAnimation/ViewProperty",
					"com/evsanix/datacapture/core/ui/animation/FloatPropertyCompat:Evsanix.DataCapture.Core.UI.Animation.FloatPropertyCompat",
					"com/evsanix/datacapture/core/ui/animation/FloatValueHolder:Evsanix.DataCapture.Core.UI.Animation.FloatValueHolder",
					"com/evsanix/datacapture/core/ui/animation/SpringAnimation:Evsanix.DataCapture.Core.UI.Animation.SpringAnimation",
					"com/evsanix/datacapture/core/ui/animation/SpringForce:Evsanix.DataCapture.Core.UI.Animation.SpringForce",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_ui_animation_mappings, klass);
		}

		/// <summary>
		/// Single entry. The Java path segment is ui while the managed namespace segment is UI; the
		/// string must keep that casing for Type.GetType to match.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_ui_control_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_ui_control_mappings == null) {
				package_com_evsanix_datacapture_core_ui_control_mappings = new string [] {
					"com/evsanix/datacapture/core/ui/control/TorchSwitchControl:Evsanix.DataCapture.Core.UI.Control.TorchSwitchControl",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_ui_control_mappings, klass);
		}

		/// <summary>
		/// Covers only the ui package itself. The animation, control, serialization, style and
		/// viewfinder subpackages each have their own table and delegate, so DataCaptureView and
		/// its $Companion are the only names here.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_ui_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_ui_mappings == null) {
				package_com_evsanix_datacapture_core_ui_mappings = new string [] {
					"com/evsanix/datacapture/core/ui/DataCaptureView:Evsanix.DataCapture.Core.UI.DataCaptureView",
					"com/evsanix/datacapture/core/ui/DataCaptureView$Companion:Evsanix.DataCapture.Core.UI.DataCaptureView/Companion",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_ui_mappings, klass);
		}

		static Type lookup_com_evsanix_datacapture_core_ui_serialization_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_ui_serialization_mappings == null) {
				// Like source/serialization, this entry resolves into a Com.Evsanix namespace, not
				// Evsanix.DataCapture.
				package_com_evsanix_datacapture_core_ui_serialization_mappings = new string [] {
					"com/evsanix/datacapture/core/ui/serialization/DataCaptureViewDeserializerListener$DefaultImpls:Com.Evsanix.Datacapture.Core.UI.Serialization.DataCaptureViewDeserializerListenerDefaultImpls",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_ui_serialization_mappings, klass);
		}

		/// <summary>
		/// Brush, its $Companion and BrushDeserializer. The nested entry comes before
		/// BrushDeserializer because '$' precedes letters in ordinal order.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_ui_style_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_ui_style_mappings == null) {
				package_com_evsanix_datacapture_core_ui_style_mappings = new string [] {
					"com/evsanix/datacapture/core/ui/style/Brush:Evsanix.DataCapture.Core.UI.Style.Brush",
					"com/evsanix/datacapture/core/ui/style/Brush$Companion:Evsanix.DataCapture.Core.UI.Style.Brush/Companion",
					"com/evsanix/datacapture/core/ui/style/BrushDeserializer:Evsanix.DataCapture.Core.UI.Style.BrushDeserializer",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_ui_style_mappings, klass);
		}

		/// <summary>
		/// Four viewfinder classes, none nested. Any other name in this package makes Lookup return
		/// null.
		/// </summary>
		static Type lookup_com_evsanix_datacapture_core_ui_viewfinder_package (string klass)
		{
			if (package_com_evsanix_datacapture_core_ui_viewfinder_mappings == null) {
				package_com_evsanix_datacapture_core_ui_viewfinder_mappings = new string [] {
					"com/evsanix/datacapture/core/ui/viewfinder/CombinedViewfinder:Evsanix.DataCapture.Core.UI.Viewfinder.CombinedViewfinder",
					"com/evsanix/datacapture/core/ui/viewfinder/LaserlineViewfinder:Evsanix.DataCapture.Core.UI.Viewfinder.LaserlineViewfinder",
					"com/evsanix/datacapture/core/ui/viewfinder/RectangularViewfinder:Evsanix.DataCapture.Core.UI.Viewfinder.RectangularViewfinder",
					"com/evsanix/datacapture/core/ui/viewfinder/SpotlightViewfinder:Evsanix.DataCapture.Core.UI.Viewfinder.SpotlightViewfinder",
				};
			}

			return Lookup (package_com_evsanix_datacapture_core_ui_viewfinder_mappings, klass);
		}
	}
}
