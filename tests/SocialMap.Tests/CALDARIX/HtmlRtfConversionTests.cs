/*
 * Converts a small HTML fragment to RTF and back, then checks that the text, the bold run and the
 * red font colour survive.
 */
using CALDARIX.Helpers;
using Xunit;

namespace SocialMap.Tests.Caldarix
{
    public class HtmlRtfConversionTests
    {
        [Fact]
        public void HtmlToRtfAndBack()
        {
            string rtf = new Html2RtfConverter("<p><b>Fall</b> &amp; <font color=\"#FF0000\">Hypothese</font></p>").rtf;

            Assert.StartsWith(@"{\rtf", rtf);
            Rtf2Html back = new Rtf2Html(rtf);
            string html = back.Html;
            Assert.Equal("Fall & Hypothese", back.Text.Trim());
            Assert.Contains("font-weight:bold; ", html);
            Assert.Contains("COLOR:#FF0000", html.ToUpperInvariant());
            // Bold must open before the bold word and be reset to Normal after it, so the style
            // covers just that word.
            Assert.True(html.IndexOf("font-weight:bold") < html.IndexOf("Fall"));
            Assert.True(html.IndexOf("font-weight:Normal") > html.IndexOf("Fall"));
        }
    }
}
