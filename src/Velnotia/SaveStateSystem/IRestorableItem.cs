using Velnotia.SaveStateSystem.Dto;

namespace Velnotia.SaveStateSystem
{
    /// <summary>
    /// A placed object whose state is saved with its building piece. RestoreData runs before the
    /// object's Start, which applies the data.
    /// </summary>
    public interface IRestorableItem<T>
    {
        void RestoreData(T data);
        T GetStorageData(BuildablePieceDto buildable);
    }
}
