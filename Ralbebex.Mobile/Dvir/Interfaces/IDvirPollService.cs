/*
 * Declares the calls that fetch asset, lifecycle and review lifecycle data by asset key, each
 * cancellable through a token. It also declares the calls that send completed inspection records,
 * completed review records and unsafe-asset reports.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Dvir.Interfaces
{
    public interface IDvirPollService
    {
        Task GetAssetLifeCycle(string assetKey, CancellationToken cancellationToken);
        Task GetAssetReviewLifeCycle(string assetKey, CancellationToken cancellationToken);
        Task GetAsset(string assetKey, CancellationToken cancellationToken);
        void SendCompletedInspectionRecords();
        void SendCompleteReviewRecord(ReviewableRecord reviewableRecord);
        Task SendUnsafeAsset(InspectionForm form, Action RefreshAssetList = null);
    }
}
