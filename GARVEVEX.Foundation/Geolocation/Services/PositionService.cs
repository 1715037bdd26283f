/*
 * Keeps the current position in a private entity. Values go in and out only as clones, so no
 * caller holds a reference to the stored entity, and new entities come from the stored entity's
 * Create.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Models;

namespace GARVEVEX.Foundation.Geolocation.Services
{
    public class PositionService : IPositionService
    {
        #region Private Fields

        private IPositionEntity _pos;

        #endregion Private Fields

        #region Public Constructors

        public PositionService()
        {
            // Takes whatever IPositionEntity the resolver returns, and falls back to a new
            // PositionEntity when that is null.
            _pos = Resolver.Resolve<IPositionEntity>();
            if (_pos == null)
            {
                _pos = new PositionEntity();
            }
        }

        #endregion Public Constructors

        #region Public Methods

        public void SetPosition(IPositionEntity pos)
        {
            if (pos != null)
            {
                _pos = pos.Clone();
            }
            else
            {
                // A null argument clears the position by replacing it with a blank entity from
                // Create, not with null.
                _pos = _pos?.Create();
            }
        }

        public IPositionEntity GetPosition()
        {
            return _pos?.Clone();
        }

        public bool HasValidPosition()
        {
            if (_pos != null)
            {
                var tempPos = _pos as IPositionEntity;
                // Requires latitude, longitude, timestamp and accuracy, but not IsAccurate, so an
                // accuracy of 500 still counts as valid.
                return tempPos.IsValid && tempPos.Timestamp.HasValue && tempPos.Accuracy.HasValue;
            }
            return false;
        }

        public IPositionEntity CreateInstance()
        {
            return _pos?.Create();
        }

        #endregion Public Methods
    }
}
