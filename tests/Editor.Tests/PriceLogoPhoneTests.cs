/*
 * Tests the bulk edits that return an AdvEditResult: keyword and group bids, a highlight logo and
 * a phone number. Each call gets a task, a list of UUIDs and an edit model. Result tells whether
 * the edit ran, and SuccessCount tells how many rows it changed. Logo and phone edits write both a
 * key of the JSON Content and the matching relation JSON, which the tests parse with
 * System.Text.Json.
 */
using System.Text.Json.Nodes;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests
{
    public class PriceLogoPhoneTests
    {
        private static TaskCommand Task(DBKey aKey)
        {
            return new TaskCommand(aKey, "test", null, ETaskType.Background, true);
        }

        [Fact]
        public void A_keyword_bid_change_sets_the_bid_of_the_selected_keywords_only()
        {
            DBKey key = TestData.NewAccount("keyword bids");
            long g = BGroup.Insert(key, new MGroup { PlanUUID = BPlan.Insert(key, new MPlan()) });
            long k1 = BKeyword.Insert(key, new MKeyword { GroupUUID = g, Price = 1 });
            long k2 = BKeyword.Insert(key, new MKeyword { GroupUUID = g, Price = 2 });
            long other = BKeyword.Insert(key, new MKeyword { GroupUUID = g, Price = 3 });
            long deleted = BKeyword.Insert(key, new MKeyword { GroupUUID = g, Price = 4 });
            // The fourth keyword is marked deleted directly in the table, so PriceEdit meets a
            // selected row that it must skip.
            TestData.Execute(key, "UPDATE \"Keyword\" SET IsDeleted = 1 WHERE UUID = " + deleted);

            AdvEditResult result = BKeyword.PriceEdit(Task(key), key, new List<long> { k1, k2, deleted }, new PriceEditModel { Price = 1.5 });

            Assert.True(result.Result);
            // Three UUIDs were passed, but only k1 and k2 count, because the deleted row was not
            // written.
            Assert.Equal(2, result.SuccessCount);
            Assert.Equal(1.5, BKeyword.GetByIndex(key, k1, null).Price);
            Assert.Equal(1.5, BKeyword.GetByIndex(key, k2, null).Price);
            Assert.Equal(3, BKeyword.GetByIndex(key, other, null).Price);
            // With the flag cleared, the row reads back at its old price of 4.
            TestData.Execute(key, "UPDATE \"Keyword\" SET IsDeleted = 0 WHERE UUID = " + deleted);
            Assert.Equal(4, BKeyword.GetByIndex(key, deleted, null).Price);
        }

        [Fact]
        public void A_group_bid_change_counts_only_the_groups_whose_bid_changed()
        {
            DBKey key = TestData.NewAccount("group bids");
            long p = BPlan.Insert(key, new MPlan());
            long g1 = BGroup.Insert(key, new MGroup { PlanUUID = p, Price = 0.5 });
            long g2 = BGroup.Insert(key, new MGroup { PlanUUID = p, Price = 0.8 });
            long same = BGroup.Insert(key, new MGroup { PlanUUID = p, Price = 2 });

            // All three groups end at 2, yet SuccessCount is 2, because the group already at 2 had
            // no change to count.
            AdvEditResult result = BGroup.PriceEdit(Task(key), key, new List<long> { g1, g2, same }, new PriceEditModel { Price = 2 });

            Assert.True(result.Result);
            Assert.Equal(2, result.SuccessCount);
            Assert.All(new[] { g1, g2, same }, g => Assert.Equal(2, BGroup.GetByIndex(key, g, null).Price));
        }

        [Fact]
        public void A_logo_change_writes_the_logo_into_the_content_and_the_logo_relation()
        {
            DBKey key = TestData.NewAccount("logos");
            long g = BGroup.Insert(key, new MGroup { PlanUUID = BPlan.Insert(key, new MPlan()) });
            long h = BHighlight.Insert(key, new MHighlight { GroupUUID = g, Content = "{\"logo_img\":\"http://old/a.png\",\"title\":\"店\"}" });
            long untouched = BHighlight.Insert(key, new MHighlight { GroupUUID = g, Content = "{\"logo_img\":\"http://old/a.png\"}" });

            // Only h is selected, so the other highlight with the same old logo stays as it was.
            AdvEditResult result = BHighlight.LogoEdit(Task(key), key, new List<long> { h }, new LogoEditModel { LogoId = 42, LogoUrl = "http://new/b.png" });

            Assert.True(result.Result);
            Assert.Equal(1, result.SuccessCount);
            MHighlight row = BHighlight.GetByIndex(key, h, null);
            // Content is parsed as JSON. logo_img takes the new URL while the title key is kept,
            // so the edit changes one key rather than the whole text.
            JsonObject content = JsonNode.Parse(row.Content).AsObject();
            Assert.Equal("http://new/b.png", (string)content["logo_img"]);
            Assert.Equal("店", (string)content["title"]);
            // The image relation becomes one entry at indexInMaterial 1, with libType 1 and the
            // logo's id 42 as libId.
            JsonObject relation = JsonNode.Parse(row.ImageLibRelations).AsArray().Single().AsObject();
            Assert.Equal(1, (int)relation["indexInMaterial"]);
            Assert.Equal(42, (long)relation["libId"]);
            Assert.Equal(1, (int)relation["libType"]);
            Assert.Contains("old", BHighlight.GetByIndex(key, untouched, null).Content);
        }

        [Fact]
        public void A_phone_change_writes_the_number_into_the_content_and_the_phone_relation()
        {
            DBKey key = TestData.NewAccount("phones");
            long g = BGroup.Insert(key, new MGroup { PlanUUID = BPlan.Insert(key, new MPlan()) });
            long p1 = BPhone.Insert(key, new MPhone { GroupUUID = g, Content = "{\"tel_phone\":\"01012345678\"}" });
            // p2 has no content at all, yet it is counted and gets tel_phone just like p1, whose
            // old number is replaced.
            long p2 = BPhone.Insert(key, new MPhone { GroupUUID = g });

            AdvEditResult result = BPhone.PhoneEdit(Task(key), key, new List<long> { p1, p2 }, new PhoneEditModel { PhoneId = 7, Phone = "4008001234" });

            Assert.True(result.Result);
            Assert.Equal(2, result.SuccessCount);
            foreach (long p in new[] { p1, p2 })
            {
                MPhone row = BPhone.GetByIndex(key, p, null);
                Assert.Equal("4008001234", (string)JsonNode.Parse(row.Content)["tel_phone"]);
                // Each row's phone relation holds one entry, at index 1, with the PhoneId 7 from
                // the model.
                JsonObject relation = JsonNode.Parse(row.PhoneLibRelations).AsArray().Single().AsObject();
                Assert.Equal(1, (int)relation["index"]);
                Assert.Equal(7, (long)relation["phoneId"]);
            }
        }
    }
}
