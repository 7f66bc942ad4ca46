/*
 * Tests URLEdit and ImageEdit on ideas and templates, passing null as the task. URLEdit replaces
 * FindText with ReplaceText only in the URL kinds the model selects and only in the selected
 * items. ImageEdit gives image fields a width-by-height suffix. Both return AdvEditResult, whose
 * SuccessCount counts the items that actually changed. Templates keep their fields in JSON
 * Content, which the Json helper parses for inspection.
 */
using System.Text.Json.Nodes;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests
{
    public class UrlImageEditTests
    {
        /// <summary>
        /// AsObject throws if Content parses to anything other than a JSON object.
        /// </summary>
        private static JsonObject Json(MCreative aItem)
        {
            return JsonNode.Parse(aItem.Content).AsObject();
        }

        [Fact]
        public void URL_edit_changes_the_chosen_URLs_of_the_selected_items_and_counts_them()
        {
            DBKey key = TestData.NewAccount("urls");
            long idea1 = BIdea.Insert(key, new MIdea { GroupUUID = 1, Title = "old.com sale", Url = "http://old.com/a", ShowUrl = "old.com" });
            long idea2 = BIdea.Insert(key, new MIdea { GroupUUID = 1, Url = "http://old.com/b" });
            long other = BIdea.Insert(key, new MIdea { GroupUUID = 1, Url = "http://old.com/c" });
            // Only the visit URL is chosen, so ShowUrl and Title must keep their text even though
            // it contains the find text.
            var visit = new URLEditModel { EditVisitUrl = true, FindText = "old.com", ReplaceText = "new.com" };

            // A find text that occurs in no URL still succeeds, with a count of 0.
            AdvEditResult none = BIdea.URLEdit(null, key, new List<long> { idea1, idea2 }, new URLEditModel { EditVisitUrl = true, FindText = "absent", ReplaceText = "x" });
            Assert.True(none.Result);
            Assert.Equal(0, none.SuccessCount);

            AdvEditResult ideas = BIdea.URLEdit(null, key, new List<long> { idea1, idea2 }, visit);
            Assert.True(ideas.Result);
            Assert.Equal(2, ideas.SuccessCount);
            MIdea first = BIdea.GetByIndex(key, idea1, null);
            Assert.Equal("http://new.com/a", first.Url);
            Assert.Equal("old.com", first.ShowUrl);
            Assert.Equal("old.com sale", first.Title);
            Assert.Equal("http://new.com/b", BIdea.GetByIndex(key, idea2, null).Url);
            // The third idea was not selected, so its URL is unchanged.
            Assert.Equal("http://old.com/c", BIdea.GetByIndex(key, other, null).Url);

            // A template keeps its URLs in its content: the show URL is changed only when asked,
            // every other URL key (target, sub-links) with the visit URLs; texts and images stay.
            string banner = "{\"title\":\"old.com\",\"show_url\":\"old.com\",\"target_url\":\"http://old.com/t\",\"_subpath_h1\":\"旧\",\"_subpath_url1\":\"http://old.com/1\",\"_subpath_url2\":\"\",\"pic_img\":\"http://img/old.com.jpg\"}";
            long b1 = BSeniorBanner.Insert(key, new MSeniorBanner { GroupUUID = 1, Content = banner });
            long b2 = BSeniorBanner.Insert(key, new MSeniorBanner { GroupUUID = 1, Content = banner });
            // With EditShowUrl and no FindText, the whole show_url of both banners is set to
            // ReplaceText.
            AdvEditResult whole = BSeniorBanner.URLEdit(null, key, new List<long> { b1, b2 }, new URLEditModel { EditShowUrl = true, ReplaceText = "www.shop.com" });
            Assert.Equal(2, whole.SuccessCount);
            // The visit edit runs on b1 only; b2 keeps its old target_url.
            AdvEditResult banners = BSeniorBanner.URLEdit(null, key, new List<long> { b1 }, visit);
            Assert.Equal(1, banners.SuccessCount);
            JsonObject content = Json(BSeniorBanner.GetByIndex(key, b1, null));
            Assert.Equal("old.com", (string)content["title"]);
            Assert.Equal("www.shop.com", (string)content["show_url"]);
            Assert.Equal("http://new.com/t", (string)content["target_url"]);
            Assert.Equal("http://new.com/1", (string)content["_subpath_url1"]);
            // An empty sub-link URL stays empty.
            Assert.Equal("", (string)content["_subpath_url2"]);
            // Text and image fields are not URL keys, so they keep their text even where it
            // contains the find text.
            Assert.Equal("旧", (string)content["_subpath_h1"]);
            Assert.Equal("http://img/old.com.jpg", (string)content["pic_img"]);
            Assert.Equal("http://old.com/t", (string)Json(BSeniorBanner.GetByIndex(key, b2, null))["target_url"]);
        }

        [Fact]
        public void Image_edit_gives_each_image_of_the_selected_items_the_size_suffix_once()
        {
            DBKey key = TestData.NewAccount("images");
            // booth1 holds an image without a size, one already sized 50x50, an empty image and a
            // target_url ending in .jpg that is not an image field.
            long booth1 = BSeniorBooth.Insert(key, new MSeniorBooth { GroupUUID = 1, Content = "{\"title\":\"t\",\"target_url\":\"http://a.com/x.jpg\",\"pic1_img\":\"http://img/a.jpg\",\"pic2_img\":\"http://img/b.png_50x50.png\",\"pic3_img\":\"\"}" });
            long booth2 = BSeniorBooth.Insert(key, new MSeniorBooth { GroupUUID = 1, Content = "{\"pic1_img\":\"http://img/c\"}" });
            long noImage = BSeniorBooth.Insert(key, new MSeniorBooth { GroupUUID = 1, Content = "{\"title\":\"t\",\"pic1_img\":\"\"}" });
            // 120 by 80 gives the suffix _120x80 followed by an extension.
            var size = new ImageEditModel { Width = 120, Height = 80 };

            AdvEditResult result = BSeniorBooth.ImageEdit(null, key, new List<long> { booth1, booth2 }, size);

            Assert.True(result.Result);
            Assert.Equal(2, result.SuccessCount);
            JsonObject first = Json(BSeniorBooth.GetByIndex(key, booth1, null));
            // Trace: a.jpg becomes a.jpg_120x80.jpg, so the suffix and the file's extension are
            // appended after the full name.
            Assert.Equal("http://img/a.jpg_120x80.jpg", (string)first["pic1_img"]);
            // Trace: b.png_50x50.png becomes b.png_120x80.png, so an existing size suffix is
            // replaced rather than stacked.
            Assert.Equal("http://img/b.png_120x80.png", (string)first["pic2_img"]);
            Assert.Equal("", (string)first["pic3_img"]);
            // target_url ends in .jpg but is not an image field, so it is left alone.
            Assert.Equal("http://a.com/x.jpg", (string)first["target_url"]);
            // An image with no extension gets .jpg after the suffix.
            Assert.Equal("http://img/c_120x80.jpg", (string)Json(BSeniorBooth.GetByIndex(key, booth2, null))["pic1_img"]);

            // Images that already have the size, and items with no image, match nothing.
            AdvEditResult again = BSeniorBooth.ImageEdit(null, key, new List<long> { booth1, booth2, noImage }, size);
            Assert.True(again.Result);
            // Each image already carries 120x80, and noImage's only image is empty, so nothing
            // changes and the count is 0.
            Assert.Equal(0, again.SuccessCount);
            Assert.Equal("http://img/c_120x80.jpg", (string)Json(BSeniorBooth.GetByIndex(key, booth2, null))["pic1_img"]);
        }
    }
}
