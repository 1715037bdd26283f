/*
 * Keeps one current position that callers set, read and check for validity, and uses it as a
 * factory for new entities.
 */
namespace GARVEVEX.Foundation.Geolocation.Interfaces
{
    public interface IPositionService
    {
        #region Public Methods
        void SetPosition(IPositionEntity pos);

        IPositionEntity GetPosition();

        bool HasValidPosition();

        IPositionEntity CreateInstance();

        #endregion Public Methods
    }
}
