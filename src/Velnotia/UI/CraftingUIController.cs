namespace Velnotia.UI
{
    /// <summary>
    /// The crafting screen. Here only the window itself (open and close); the recipes, learning
    /// and crafting belong to the crafting issue.
    /// </summary>
    public class CraftingUIController : AbstractUIController
    {
        public static CraftingUIController I;

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }
    }
}
