/*
 * A marker with no members, which the standalone plugin's cookie manager implements.
 */
namespace Vuplex.WebView {

    public interface ICookieManager {}
}
