using System;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    /// <summary>
    /// Queues route updates while the current route is in use.
    /// </summary>
    public interface IRouteUpdateManager
    {
		#region Public Interface
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="T:Ralbebex.Mobile.Routing.Interfaces.IRouteUpdateManager"/> is enabled.
		/// This means the update manager shall handle new routes 
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		bool Enabled { get; set; }
		/// <summary>
		/// Gets a value indicating whether this <see cref="T:Ralbebex.Mobile.Routing.Interfaces.IRouteUpdateManager"/> defers.
		/// This means the update manager shall collect updates until it is disabled again.
		/// </summary>
		/// <value><c>true</c> if defer; otherwise, <c>false</c>.</value>
		bool Defer { get; }
		/// <summary>
		/// Gets a value indicating whether this instance has an update.
		/// </summary>
		/// <value><c>true</c> if this instance has update; otherwise, <c>false</c>.</value>
		bool HasUpdate { get; }
		/// <summary>
		/// Adds the post update action.
		/// The action gets executed after discard of an update, but not in the case of an extension route.
		/// </summary>
		/// <param name="action">Action.</param>
        void AddPostDiscardAction( Action action );
		/// <summary>
		/// Saves the update.
		/// </summary>
		/// <returns><c>True</c> If the update was stored, <c>false</c> if the update get discarded in case that it is disabled</returns>
		/// <param name="route">Route.</param>
		bool SaveUpdate( IRoute route );
		/// <summary>
		/// Gets the next update.
		/// </summary>
		/// <returns>The next update.</returns>
        /// <param name="keepInQueue">If true, keeps the update in the internal update queue.</param>
		IRoute GetNextUpdate( bool keepInQueue = false );
		/// <summary>
		/// Discards the pending updates and clear the update queue.
		/// </summary>
		void DiscardPendingUpdates();
		#endregion
    }
}
