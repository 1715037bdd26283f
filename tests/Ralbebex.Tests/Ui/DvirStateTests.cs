using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.UiControls.Enums;
using Unity;
using Xunit;
using static Ralbebex.Mobile.Dvir.Model.Enums.ModelEnums;

namespace Ralbebex.Tests.Ui
{
    /// <summary>
    /// The state rules the DVIR screens apply as the driver taps inspection and review points.
    /// </summary>
    [Collection("Resolver")]
    public class DvirStateTests
    {
        [Fact]
        public void InspectionPointTapsCycleThroughGoodWarningBadAndReviewPointsSkipWarning()
        {
            var util = UiTestContainer.Create().Resolve<AssetStateUtil>();

            var state = DefectState.NoValueOrNA;
            var seen = new List<DefectState>();
            for (var i = 0; i < 4; i++)
                seen.Add(state = util.SetCurrentInspectionPointState(state));
            Assert.Equal(new[] { DefectState.GoodStatus, DefectState.WarningStatus, DefectState.BadStatus, DefectState.NoValueOrNA }, seen);

            Assert.Equal(DefectState.BadStatus, util.SetReviewablePointCurrentStatus(DefectState.GoodStatus));
            Assert.Equal("warning.png", AssetStateUtil.GetDefectStateImage(DefectState.WarningStatus));
        }

        [Fact]
        public void PartiallyApprovedRecordIsRejectedWhileAReviewPointIsCritical()
        {
            var util = UiTestContainer.Create().Resolve<AssetStateUtil>();
            var point = new ReviewableInspectionPoint { CurrentPointStatus = DefectState.Critical.ToString() };
            var record = new ReviewableRecord { AssetStatus = AssetState.PartiallyApproved, ReviewablePoints = new List<ReviewableInspectionPoint> { point } };

            Assert.Equal(AssetState.Rejected, util.UpdateReviewableAssetTemporaryStatus(record).TemporaryAssetStatus);

            point.CurrentPointStatus = DefectState.GoodStatus.ToString();
            Assert.Equal(AssetState.PartiallyApproved, util.UpdateReviewableAssetTemporaryStatus(record).TemporaryAssetStatus);

            record.AssetStatus = AssetState.Approved;
            record.TemporaryAssetStatus = AssetState.Approved;
            point.CurrentPointStatus = DefectState.Critical.ToString();
            Assert.Equal(AssetState.Approved, util.UpdateReviewableAssetTemporaryStatus(record).TemporaryAssetStatus);
        }

        [Fact]
        public void AFormWithACriticalDefectIsUnsafeAndTheSummaryOffersToRemoveOrReplaceIt()
        {
            var util = UiTestContainer.Create().Resolve<AssetStateUtil>();
            var point = new InspectionPoint { CurrentInspectionPointState = DefectState.Critical.ToString() };
            var form = new InspectionForm { ListZones = new ListZones { Zones = new List<Zone> { new Zone { ListInspectionPoints = new ListInspectionPoints { InspectionPoints = new List<InspectionPoint> { point } } } } } };
            var record = new InspectionRecord { InspectionRecordType = InspectionType.PreTrip };

            form.AssetState = util.GetAssetState(form).ToString();
            Assert.Equal(new[] { ButtonActionType.REMOVE, ButtonActionType.REPLACE, ButtonActionType.CANCEL },
                new AvailableStatusesForInspectionForm(record, form).Select(b => (ButtonActionType)b.ActionType));
            Assert.Equal("bad.png", util.AssetStateImage(form));

            point.CurrentInspectionPointState = DefectState.WarningStatus.ToString();
            form.AssetState = util.GetAssetState(form).ToString();
            Assert.Empty(new AvailableStatusesForInspectionForm(record, form));
        }
    }
}
