/*
 * Concrete AbstractUIController with no additions, for windows needing only base behaviour.
 */
namespace Velnotia.UI
{
    public class SimpleAbstractUIController : AbstractUIController
    {
    }
}
