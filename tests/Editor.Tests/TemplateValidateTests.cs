/*
 * Tests the template validators, always passing null as the first argument. A SeniorCss template
 * with its required fields filled and scheme-prefixed links is valid. A blank title or a
 * target_url without a scheme is refused, with the field named in the message, and a null
 * SeniorHunter template is refused.
 */
using Editor.Bll.Validate.Template;
using Editor.Domain.Template.Model;
using Xunit;

namespace Editor.Tests
{
    public class TemplateValidateTests
    {
        private static Template_SeniorCss Css()
        {
            return new Template_SeniorCss { title = "t", pic_img = "a.png", show_url = "shop.example", target_url = "https://shop.example/", desc1_text = "d" };
        }

        [Fact]
        public void A_template_with_its_required_fields_and_http_links_passes()
        {
            Assert.False(SeniorCssValidate.Validate(null, Css()).IsError);
        }

        [Fact]
        public void An_empty_required_field_a_bad_link_or_no_template_is_refused()
        {
            Template_SeniorCss noTitle = Css();
            // A title of only whitespace counts as empty.
            noTitle.title = " ";
            var result = SeniorCssValidate.Validate(null, noTitle);
            Assert.True(result.IsError);
            Assert.Contains("title", result.Message);

            Template_SeniorCss badLink = Css();
            badLink.target_url = "shop.example";
            Assert.Contains("target_url", SeniorCssValidate.Validate(null, badLink).Message);

            Assert.True(SeniorHunterValidate.Validate(null, null).IsError);
        }
    }
}
