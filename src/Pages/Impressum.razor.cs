/*
 * Renders the static legal-notice page at the /impressum route. BuildRenderTree emits two fixed
 * markup blocks: a line break, then one div holding the provider's address, management, register,
 * data-protection and dispute-resolution text. Nothing is computed or read from state, so every
 * render is identical.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;

namespace DorlaBex.Pages;

[Route("/impressum")]
public class Impressum : ComponentBase
{
    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; } = null!;

    /// <summary>
    /// Both blocks use AddMarkupContent, so the HTML goes out verbatim without encoding. Edits to
    /// the text must stay well-formed HTML, and the sequence numbers 0 and 1 must remain fixed
    /// literals.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<br>\r\n");
        // The mail addresses are plain mailto links, and the dispute-resolution link points to an
        // external public site.
        builder.AddMarkupContent(1, "<div class=\"col-sm-12\"><h3>\r\n\t\tImpressum\r\n\t</h3>\r\n\t<p><strong>Musterbau Planung GmbH</strong>\r\n\t\t<br>Musterstraße 1\r\n\t\t<br>12345 Musterstadt\r\n\t\t<br>+49 0000 000000\r\n\t\t<br>\r\n\t\t<span id=\"cloak25025\"><a href=\"mailto:info@musterbau.example\">info@musterbau.example</a></span>\r\n\t\t<br>www.musterbau.example\r\n\t</p>\r\n\t<p>\r\n\t\tGeschäftsführer:\r\n\t\t<br>Dipl.-Ing. Max Mustermann\r\n\t\t<br>Dipl.-Ing. Erika Musterfrau\r\n\t\t<br>Dipl.-Ing. Jan Beispiel\r\n\t\t<br>Dipl.-Ing. Lena Beispiel\r\n\t</p>\r\n\t<p>\r\n\t\tRegistergericht:\r\n\t\t<br>Amtsgericht Musterstadt, HRB 0000\r\n\t\t<br>USt-ID: DE000000000\r\n\t</p>\r\n\t<p>\r\n\t\tBildnachweis:\r\n\t\t<br>www.shutterstock.com\r\n\t</p>\r\n\t<p>\r\n\t\tInhaltlich Verantwortlicher:\r\n\t\t<br>Erika Musterfrau\r\n\t</p>\r\n\t<p>\r\n\t\tDatenschutzbeauftragter:\r\n\t\t<br>Kanzlei Paul Muster\r\n\t\t<br>Herr Paul Muster\r\n\t\t<br>Beispielweg 2\r\n\t\t<br>12345 Musterstadt\r\n\t\t<br>\r\n\t\t<a href=\"mailto:datenschutz@musterbau.example\">datenschutz@musterbau.example</a></p>\r\n\t<p>\r\n\t\tPlattform der EU-Kommission zur Online-Streitbeilegung:\r\n\t\t<a href=\"https://ec.europa.eu/consumers/odr\">https://ec.europa.eu/consumers/odr</a></p>\r\n\t<p>Wir sind zur Teilnahme an einem Streitbeilegungsverfahren vor einer Verbraucherschlichtungsstelle weder verpflichtet noch bereit.</p></div>");
    }
}
