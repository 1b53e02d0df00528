using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Renders a page (an address or a local HTML file) in a WinForms WebBrowser of the given size
    /// and returns it as a bitmap scaled to the thumbnail size. Billet.GeneratePdfFromImage uses it
    /// to turn the slip's HTML pages into images. The browser needs an STA thread, so the work runs
    /// on one.
    /// </summary>
    public static class WebsiteThumbnailImageGenerator
    {
        public static Bitmap GetWebSiteThumbnail(string Url, int BrowserWidth, int BrowserHeight, int ThumbnailWidth, int ThumbnailHeight)
        {
            Bitmap lThumbnail = null;
            Exception lError = null;

            Thread lThread = new Thread(() =>
            {
                try
                {
                    using (WebBrowser lBrowser = new WebBrowser())
                    {
                        lBrowser.ScrollBarsEnabled = false;
                        lBrowser.ScriptErrorsSuppressed = true;
                        lBrowser.Navigate(Url);
                        while (lBrowser.ReadyState != WebBrowserReadyState.Complete)
                            System.Windows.Forms.Application.DoEvents();

                        lBrowser.ClientSize = new Size(BrowserWidth, BrowserHeight);
                        using (Bitmap lPage = new Bitmap(BrowserWidth, BrowserHeight))
                        {
                            lBrowser.DrawToBitmap(lPage, new Rectangle(0, 0, BrowserWidth, BrowserHeight));
                            lThumbnail = new Bitmap(lPage, new Size(ThumbnailWidth, ThumbnailHeight));
                        }
                    }
                }
                catch (Exception pException)
                {
                    lError = pException;
                }
            });
            lThread.SetApartmentState(ApartmentState.STA);
            lThread.Start();
            lThread.Join();

            if (lError != null)
                throw new Exception("Erro ao gerar a imagem da página " + Url, lError);
            return lThumbnail;
        }
    }
}
