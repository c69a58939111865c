namespace Velnotia.UI.Building
{
    /// <summary>Визуализация мебели.</summary>
    public class FurnitureItemView : BuildableItemView
    {
    }
}
