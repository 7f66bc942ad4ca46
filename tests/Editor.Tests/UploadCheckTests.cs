/*
 * Tests UploadCheck.Check over one account. It must return one error per failing creative,
 * carrying the data type name, the UUID as Name and the validator's message in Desc. Of the four
 * creatives inserted, the phone with a number passes. The empty tel_phone, the content that is not
 * JSON and the sublink with a non-http URL each fail, giving three errors.
 */
using Editor.BLL.EditorDB;
using Editor.BLL.Validate;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests
{
    public class UploadCheckTests
    {
        [Fact]
        public void The_check_gives_each_failing_creative_with_its_validator_message_and_one_that_is_no_template_too()
        {
            DBKey key = TestData.NewAccount("upload check");
            BPhone.Insert(key, new MPhone { GroupUUID = 1, Content = "{\"tel_phone\":\"4008001234\"}" });
            long noPhone = BPhone.Insert(key, new MPhone { GroupUUID = 1, Content = "{\"tel_phone\":\"\"}" });
            long notJson = BPhone.Insert(key, new MPhone { GroupUUID = 1, Content = "4008001234" });
            // subpath_url_1 uses an ftp scheme and must be reported by field name, while
            // subpath_url_2 is a valid http URL.
            long badLink = BSublink.Insert(key, new MSublink { GroupUUID = 1, Content = "{\"subpath_text_1\":\"a\",\"subpath_url_1\":\"ftp://x\",\"subpath_text_2\":\"b\",\"subpath_url_2\":\"http://b\"}" });

            var errors = UploadCheck.Check(key);

            Assert.Equal(3, errors.Count);
            // The non-JSON entry is matched only by Name; its DataType and Desc are not pinned
            // down.
            Assert.Contains(errors, e => e.Name == notJson.ToString());
            Assert.Contains(errors, e => e.DataType == "Phone" && e.Name == noPhone.ToString() && e.Desc.Contains("tel_phone"));
            Assert.Contains(errors, e => e.DataType == "Sublink" && e.Name == badLink.ToString() && e.Desc.Contains("subpath_url_1"));
        }
    }
}
