/*
 * Tests adding creatives to ad groups, the library relations they carry, and the iOS app lookup,
 * each against a fresh account. The first test loads a logo library from a JSON file. It builds
 * each form through NewModel, calls Add with a list of groups, and reads every returned UUID back
 * with GetByIndex. The other two tests check that a cancelled Add writes nothing and that the app
 * lookup reads from a file under the platform folder.
 */
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Jwsem.shenmaapi;
using Privonex.shenmaapi.Model;
using Xunit;

namespace Editor.Tests
{
    public class AddTests : IClassFixture<TestData>
    {
        /// <summary>
        /// Builds a Background task named "test" with no callback, so Add gets a live task whose
        /// IsCancel flag a test can set before the call.
        /// </summary>
        private static TaskCommand Task(DBKey aKey)
        {
            return new TaskCommand(aKey, "test", null, ETaskType.Background, true);
        }

        /// <summary>What an add window does with the form's model before it hands it to AddCommand.</summary>
        private static T NewModel<T, TB>(DBKey aKey, T aForm) where T : MCreative, new() where TB : EditorBusiness<T, TB>, new()
        {
            // The model starts empty and takes its defaults from SetAddDefault. Only Content and
            // the three relation strings come from the form, so any other field set on aForm is
            // dropped.
            var model = new T();
            EditorBusiness<T, TB>.SetAddDefault(aKey, model);
            model.Content = aForm.Content;
            model.AppLibRelations = aForm.AppLibRelations;
            model.ImageLibRelations = aForm.ImageLibRelations;
            model.PhoneLibRelations = aForm.PhoneLibRelations;
            // UpdateRepeat and UpdateBak run last, once the copied content and relations are in
            // place.
            EditorBusiness<T, TB>.UpdateRepeat(model);
            EditorBusiness<T, TB>.UpdateBak(model);
            return model;
        }

        [Fact]
        public void An_add_gives_one_row_per_chosen_group_with_the_defaults_and_the_library_relations()
        {
            DBKey key = TestData.NewAccount("adds");
            // The library file sits at the path LibRelationFactory.GetPath gives for the account
            // and holds one logo, with id 7. Load comes after the write so the logo is present
            // when GetLogoRelation reads the library below.
            File.WriteAllText(LibRelationFactory.GetPath(key), "{\"logos\":[{\"logoId\":7,\"logoName\":\"shop\",\"logoUrl\":\"http://lib/7.png\"}]}");
            LibRelationFactory.Load(key);
            long p = BPlan.Insert(key, new MPlan());
            long g1 = BGroup.Insert(key, new MGroup { PlanUUID = p });
            long g2 = BGroup.Insert(key, new MGroup { PlanUUID = p });
            LogoLibItem logo = LibRelationFactory.GetLogoRelation(key).Single();
            // The highlight points at the library logo twice: its URL goes in the content, and its
            // id 7 is the libId of the image relation. The loop below finds that relation on each
            // stored row.
            var highlightForm = new MHighlight
            {
                Content = JsonHelper.SerializeObject(new { logo_img = logo.logoUrl }),
                ImageLibRelations = JsonHelper.SerializeObject(new List<ImageLibRelation> { new ImageLibRelation { indexInMaterial = 1, libId = logo.logoId, libType = 1 } }),
            };
            var sublinkForm = new MSublink { Content = "{\"subpath_text_1\":\"a\",\"subpath_url_1\":\"http://a\"}" };

            // Highlights go to g1 then g2, and sublinks go to g2 then g1. The two asserts below
            // check that the returned UUIDs follow the order of the group list, with one row per
            // group.
            List<long> highlights = BHighlight.Add(Task(key), key, new List<long> { g1, g2 }, NewModel<MHighlight, BHighlight>(key, highlightForm));
            List<long> sublinks = BSublink.Add(Task(key), key, new List<long> { g2, g1 }, NewModel<MSublink, BSublink>(key, sublinkForm));

            Assert.Equal(new[] { g1, g2 }, highlights.Select(u => BHighlight.GetByIndex(key, u, null).GroupUUID));
            Assert.Equal(new[] { g2, g1 }, sublinks.Select(u => BSublink.GetByIndex(key, u, null).GroupUUID));
            foreach (MHighlight row in highlights.Select(u => BHighlight.GetByIndex(key, u, null)))
            {
                // Each new row has ID 0, Pause Normal and OnlineStatus Local, whichever group it
                // lands in. Its content and image relation are taken from the model unchanged.
                Assert.Equal(0, row.ID);
                Assert.Equal(EPause.Normal, row.Pause);
                Assert.Equal(EOnlineStatus.Local, row.OnlineStatus);
                Assert.Equal(highlightForm.Content, row.Content);
                ImageLibRelation relation = JsonHelper.Deserialize<List<ImageLibRelation>>(row.ImageLibRelations).Single();
                Assert.Equal(7, relation.libId);
            }
            Assert.All(sublinks, u => Assert.Equal(sublinkForm.Content, BSublink.GetByIndex(key, u, null).Content));
            // Two sublinks for two groups: Add wrote no row beyond one per group.
            Assert.Equal(2, BSublink.GetList(key, null).Count);
        }

        [Fact]
        public void A_cancelled_add_adds_nothing()
        {
            DBKey key = TestData.NewAccount("cancelled add");
            long g = BGroup.Insert(key, new MGroup { PlanUUID = BPlan.Insert(key, new MPlan()) });
            TaskCommand task = Task(key);
            task.IsCancel = true;

            // With IsCancel set before the call, Add returns null instead of a list, and the table
            // stays empty.
            Assert.Null(BPhone.Add(task, key, new List<long> { g }, new MPhone { Content = "{}" }));
            Assert.Empty(BPhone.GetList(key, null));
        }

        [Fact]
        public void The_ios_lookup_finds_an_app_the_platform_holds_and_none_for_an_unknown_id()
        {
            DBKey key = TestData.NewAccount("ios apps");
            // The lookup is expected to read an app from a JSON file named after its numeric id,
            // under apps/ios in the platform folder.
            string folder = Path.Combine(EditorConfig.PlatformFolder, "apps", "ios");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "414478124.json"), "{\"appId\":31,\"appName\":\"Chat\",\"appLogo\":\"http://logo\",\"downloadUrl\":\"http://store/414478124\"}");

            GetIosAppResponse found = LibRelationFactory.GetIosApp(key, 414478124);
            GetIosAppResponse unknown = LibRelationFactory.GetIosApp(key, 1);

            Assert.Equal(ResultStatus.Success, found.status);
            Assert.Equal(31, found.body.iosApp.appId);
            Assert.Equal("http://store/414478124", found.body.iosApp.downloadUrl);
            // An id with no file gives a status other than Success, and its header still yields a
            // non-empty failure message.
            Assert.NotEqual(ResultStatus.Success, unknown.status);
            Assert.NotEmpty(APIFailureHelper.GetFailureMessage(unknown.header));
        }
    }
}
