/*
 * Checks the bulk column edits of the business classes. Each Edit call takes a list of UUIDs and a
 * value, writes the value to those rows only, and returns whether it wrote. Most calls pass a null
 * task. KeywordsIn sets up a plan, a group holding both negative word lists, two keywords to
 * select and a third left out, all priced 1. Each test can then tell written rows from untouched
 * ones by reading them back with GetByIndex.
 */
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests
{
    /// <summary>The business calls behind EditCommand's column edits.</summary>
    public class ColumnEditTests
    {
        private static (DBKey Key, long Group, List<long> Keywords, long Other) KeywordsIn()
        {
            DBKey key = TestData.NewAccount("edit");
            long plan = BPlan.Insert(key, new MPlan { Name = "p" });
            long group = BGroup.Insert(key, new MGroup { PlanUUID = plan, Name = "g", NegativeWord = "a", ExactNegativeWord = "b" });
            var keywords = new List<long>
            {
                BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "one", Price = 1 }),
                BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "two", Price = 1 }),
            };
            // This keyword is left out of the returned list. It is the control row, which the edit
            // tests expect to stay at price 1 with no URL.
            long other = BKeyword.Insert(key, new MKeyword { GroupUUID = group, Word = "three", Price = 1 });
            return (key, group, keywords, other);
        }

        [Fact]
        public void A_number_a_text_and_an_enum_go_to_every_chosen_item_and_no_other()
        {
            var (key, _, keywords, other) = KeywordsIn();

            // Price, visit URL and match type are a number column, a text column and an enum
            // column. Each call returns true once the two chosen keywords are written.
            Assert.True(BKeyword.EditPrice(null, key, keywords, 2.5));
            Assert.True(BKeyword.EditVisitUrl(null, key, keywords, "http://a.example/"));
            Assert.True(BKeyword.EditMatchType(null, key, keywords, EMatchType.Broad));

            foreach (long uuid in keywords)
            {
                MKeyword keyword = BKeyword.GetByIndex(key, uuid, null);
                Assert.Equal(2.5, keyword.Price);
                Assert.Equal("http://a.example/", keyword.Url);
                // The match type is stored as its int value, so the enum is cast before comparing.
                Assert.Equal((int)EMatchType.Broad, keyword.MatchType);
            }
            MKeyword untouched = BKeyword.GetByIndex(key, other, null);
            Assert.Equal(1, untouched.Price);
            Assert.Null(untouched.Url);
        }

        [Fact]
        public void A_negative_word_model_changes_only_the_lists_it_holds()
        {
            var (key, group, _, _) = KeywordsIn();
            long second = BGroup.Insert(key, new MGroup { PlanUUID = BGroup.GetByIndex(key, group, null).PlanUUID, ExactNegativeWord = "c" });

            // The model sets only NegativeWord and leaves ExactNegativeWord null. The asserts show
            // that the null list leaves each group's own exact list ("b" and "c") in place, while
            // both groups take "x".
            Assert.True(BGroup.EditNegativeWord(null, key, new List<long> { group, second }, new NegativeWordModel { NegativeWord = "x" }));

            Assert.Equal(("x", "b"), (BGroup.GetByIndex(key, group, null).NegativeWord, BGroup.GetByIndex(key, group, null).ExactNegativeWord));
            Assert.Equal(("x", "c"), (BGroup.GetByIndex(key, second, null).NegativeWord, BGroup.GetByIndex(key, second, null).ExactNegativeWord));
            // A model with both lists null has nothing to write, so the edit returns false.
            Assert.False(BGroup.EditNegativeWord(null, key, new List<long> { group }, new NegativeWordModel()));
        }

        [Fact]
        public void An_unknown_column_no_selection_or_a_missing_row_gives_false()
        {
            var (key, _, keywords, _) = KeywordsIn();

            // Each call below is expected to fail: an unknown column name, the UUID key column, an
            // empty selection, a UUID with no row, and a task that is already cancelled.
            Assert.False(BKeyword.EditColumn(null, key, keywords, "NoSuchColumn", 1));
            Assert.False(BKeyword.EditColumn(null, key, keywords, DBColumnName.MKeyword.UUID, 1));
            Assert.False(BKeyword.EditWord(null, key, new List<long>(), "w"));
            Assert.False(BKeyword.EditWord(null, key, new List<long> { 999999 }, "w"));
            Assert.False(BKeyword.EditWord(new TaskCommand(key, "t", null, ETaskType.修改类型, true) { IsCancel = true }, key, keywords, "w"));
            // The first keyword still reads "one", so none of the failed edits wrote a word.
            Assert.Equal("one", BKeyword.GetByIndex(key, keywords[0], null).Word);
        }

        [Fact]
        public void A_content_edit_writes_the_content_and_keeps_the_relations_the_model_leaves_out()
        {
            var (key, group, _, _) = KeywordsIn();
            long android = BAndroid.Insert(key, new MAndroid { GroupUUID = group, Content = "{}", AppLibRelations = "[{\"appId\":7}]" });

            // The edit model carries only Content. AppLibRelations is null in it, so the relation
            // stored at insert survives. A null model is refused with false.
            Assert.True(BAndroid.EditContent(null, key, new List<long> { android }, new MAndroid { Content = "{\"appname_h1\":\"new\"}" }));
            Assert.True(BAndroid.EditPause(null, key, new List<long> { android }, EPause.Pause));

            MAndroid stored = BAndroid.GetByIndex(key, android, null);
            Assert.Equal("{\"appname_h1\":\"new\"}", stored.Content);
            Assert.Equal("[{\"appId\":7}]", stored.AppLibRelations);
            Assert.Equal(EPause.Pause, stored.Pause);
            Assert.False(BAndroid.EditContent(null, key, new List<long> { android }, null));
        }

        [Fact]
        public void The_account_edits_write_its_one_row()
        {
            DBKey key = TestData.NewAccount("acc");

            Assert.True(BAccount.EditBudget(null, key, 300));
            // EditRegions writes its text to ProvinceId of the account's single row.
            Assert.True(BAccount.EditRegions(null, key, "1,2"));

            MAccount account = BAccount.GetAccount(key);
            Assert.Equal(300, account.Budget);
            Assert.Equal("1,2", account.ProvinceId);
        }
    }
}
