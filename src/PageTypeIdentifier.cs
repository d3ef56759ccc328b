/*
 * Declares six page identifiers; Home is zero, Loyalty is five.
 */
namespace WeborderBaseNew
{
    public enum PageTypeIdentifier
    {
        Home,
        OrderNow,
        ViewMenu,
        ViewSpecials,
        StoreFinder,
        Loyalty
    }
}
