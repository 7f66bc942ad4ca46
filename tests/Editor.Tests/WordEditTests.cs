/*
 * Tests WordReplace, WordInsert and WordDelete. Each takes a task, the account key, UUIDs and an
 * edit model, and returns AdvEditResult, whose SuccessCount counts the items that actually
 * changed. Ideas are edited in title and description, templates in the string values of their JSON
 * content, plans in their name and keywords in their word. The task's ValueReported and IsCancel
 * let a listener stop a run, and a stopped run must leave the data as it was.
 */
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Xunit;

namespace Editor.Tests
{
    public class WordEditTests
    {
        /// <summary>
        /// The worker does nothing; the edit methods use the command only for progress reports and
        /// cancellation.
        /// </summary>
        private static TaskCommand NewTask()
        {
            return new TaskCommand(null, "word", (t, a) => { }, ETaskType.Table, true);
        }

        [Fact]
        public void Replace_changes_title_and_description_of_the_ideas_that_hold_the_word_and_counts_them()
        {
            DBKey key = TestData.NewAccount("replace");
            long i1 = BIdea.Insert(key, new MIdea { Title = "cheap shoes", Description1 = "buy now" });
            // Every occurrence is replaced: "cheap and cheap" becomes "good and good".
            long i2 = BIdea.Insert(key, new MIdea { Title = "boots", Description1 = "cheap and cheap" });
            long i3 = BIdea.Insert(key, new MIdea { Title = "hats", Description1 = "for all" });

            AdvEditResult result = BIdea.WordReplace(NewTask(), key, new List<long> { i1, i2, i3 }, new WordReplaceEditModel { FindWord = "cheap", ReplaceWord = "good" });

            Assert.True(result.Result);
            // i3 holds no "cheap", so only two ideas count.
            Assert.Equal(2, result.SuccessCount);
            Assert.Equal("good shoes", BIdea.GetByIndex(key, i1, null).Title);
            Assert.Equal("good and good", BIdea.GetByIndex(key, i2, null).Description1);
            MIdea untouched = BIdea.GetByIndex(key, i3, null);
            Assert.Equal(("hats", "for all"), (untouched.Title, untouched.Description1));
        }

        [Fact]
        public void Insert_puts_the_text_into_the_texts_of_each_template_but_not_into_its_links_or_pictures()
        {
            DBKey key = TestData.NewAccount("insert");
            // The content mixes text, an empty text, an image, a link and an array of strings.
            const string content = "{\"title\":\"红鞋\",\"desc_text\":\"\",\"pic_img\":\"a.png\",\"target_url\":\"http://x\",\"subs\":[\"s1\"]}";
            long b1 = BSeniorBanner.Insert(key, new MSeniorBanner { Content = content });
            long b2 = BSeniorBanner.Insert(key, new MSeniorBanner { Content = "{\"title\":\"hats\"}" });

            // AtEnd appends the word instead of prepending it.
            AdvEditResult result = BSeniorBanner.WordInsert(NewTask(), key, new List<long> { b1, b2 }, new WordInsertEditModel { InsertWord = "新", AtEnd = true });

            Assert.True(result.Result);
            Assert.Equal(2, result.SuccessCount);
            // The title and the string in the array get the word, while the empty desc_text, the
            // image and the link stay as they were. Key order and layout must survive, since the
            // whole content is compared exactly.
            Assert.Equal("{\"title\":\"红鞋新\",\"desc_text\":\"\",\"pic_img\":\"a.png\",\"target_url\":\"http://x\",\"subs\":[\"s1新\"]}", BSeniorBanner.GetByIndex(key, b1, null).Content);
            Assert.Equal("{\"title\":\"hats新\"}", BSeniorBanner.GetByIndex(key, b2, null).Content);
        }

        [Fact]
        public void Delete_takes_the_word_out_of_several_plans_and_leaves_and_does_not_count_one_without_it()
        {
            DBKey key = TestData.NewAccount("delete");
            long p1 = BPlan.Insert(key, new MPlan { Name = "sale shoes" });
            long p2 = BPlan.Insert(key, new MPlan { Name = "hats sale" });
            long p3 = BPlan.Insert(key, new MPlan { Name = "caps" });

            AdvEditResult result = BPlan.WordDelete(NewTask(), key, new List<long> { p1, p2, p3 }, new WordDeleteEditModel { DeleteWord = "sale" });

            Assert.True(result.Result);
            Assert.Equal(2, result.SuccessCount);
            // Only the word is removed, so the space beside it remains.
            Assert.Equal(" shoes", BPlan.GetByIndex(key, p1, null).Name);
            Assert.Equal("hats ", BPlan.GetByIndex(key, p2, null).Name);
            Assert.Equal("caps", BPlan.GetByIndex(key, p3, null).Name);
        }

        [Fact]
        public void An_empty_text_column_is_left_as_it_is_and_the_others_are_edited()
        {
            DBKey key = TestData.NewAccount("nulltext");
            // Description1 is left unset here.
            long i1 = BIdea.Insert(key, new MIdea { Title = "cheap shoes" });
            long i2 = BIdea.Insert(key, new MIdea { Title = "boots", Description1 = "cheap" });

            // Without AtEnd the word goes in front, as "new cheap shoes" shows.
            AdvEditResult result = BIdea.WordInsert(NewTask(), key, new List<long> { i1, i2 }, new WordInsertEditModel { InsertWord = "new " });

            Assert.True(result.Result);
            Assert.Equal(2, result.SuccessCount);
            // The unset description stays null instead of becoming the inserted text.
            Assert.Equal(("new cheap shoes", null), (BIdea.GetByIndex(key, i1, null).Title, BIdea.GetByIndex(key, i1, null).Description1));
        }

        [Fact]
        public void Nothing_to_change_counts_nothing_and_a_cancelled_run_changes_nothing()
        {
            DBKey key = TestData.NewAccount("nothing");
            long k1 = BKeyword.Insert(key, new MKeyword { Word = "shoes" });
            long k2 = BKeyword.Insert(key, new MKeyword { Word = "red shoes" });
            var ids = new List<long> { k1, k2 };

            // A find word that occurs nowhere still succeeds, with a count of 0.
            AdvEditResult none = BKeyword.WordReplace(NewTask(), key, ids, new WordReplaceEditModel { FindWord = "boots", ReplaceWord = "x" });
            Assert.True(none.Result);
            Assert.Equal(0, none.SuccessCount);

            // Cancelled after the first keyword was changed: the run stops and undoes it.
            TaskCommand cancelled = NewTask();
            // The listener sets IsCancel once at least one item has been reported done; |= keeps
            // it set on later reports.
            cancelled.ValueReported += (done, total) => cancelled.IsCancel |= done >= 1;
            AdvEditResult stopped = BKeyword.WordInsert(cancelled, key, ids, new WordInsertEditModel { InsertWord = "new " });
            Assert.False(stopped.Result);
            // The count is 0 even though one keyword had already been changed before the cancel.
            Assert.Equal(0, stopped.SuccessCount);
            Assert.Equal(new[] { "shoes", "red shoes" }, ids.Select(i => BKeyword.GetByIndex(key, i, null).Word));
        }
    }
}
