/*
 * Drives the editor form through its controls as a user would. Each test builds a temporary folder
 * holding a skin/CLR folder of small window XML pages, points MEDIAPORTAL_DIR at it and shows a
 * fresh Form1, then sets list, combo and text controls and clicks buttons by their designer names.
 * Load seeds CLR.xml through the Settings stub and presses the Load button, and Click counts the
 * message boxes a button raises by closing them from a timer. Parallel runs are off because the
 * tests share the process-wide environment variable and the static Settings cache.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using CLRMenuEditor;
using MediaPortal.Profile;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CLRMenuEditor.Tests
{
    // Each test starts the editor as the program does, on a skin folder and CLR.xml of its own.
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own Guid-named root; the
        /// path also keys the static Settings cache, so no test sees another's cached CLR.xml.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "clr-" + Guid.NewGuid().ToString("N"));
        readonly string clr;
        /// <summary>
        /// Not readonly because SaveThenLoadGivesTheSameMenu replaces it with a second form after
        /// disposing the first.
        /// </summary>
        Form1 form;

        public Form1Tests()
        {
            // Matches the Config stub, whose skin folder is root/skin, plus the CLR skin folder
            // the editor scans for pages.
            clr = Path.Combine(root, "skin", "CLR");
            Directory.CreateDirectory(clr);
            Page("myMusicGenres.xml", "<window><id>501</id></window>");
            Page("myWeather.xml", "<window><id>2600</id></window>");
            Page("myTVSeries.xml", "<window><id>9811</id></window>");
            Page("myMovingPictures.xml", "<window><id>96742</id></window>");
            // These four files are expected to stay out of avail_list: the first test asserts that
            // only the four pages above, then the system entries, are listed.
            Page("dialogOK.xml", "<window><id>2002</id></window>");
            Page("common.window.xml", "<window><id>7</id></window>");
            Page("CLR.settings.xml", "<window><id>8</id></window>");
            Page("overlay.xml", "<window></window>");
            // Must be set before Start, since the form resolves its folders through
            // Config.GetFolder when it is shown.
            Environment.SetEnvironmentVariable("MEDIAPORTAL_DIR", root);
            form = Start();
        }

        /// <summary>
        /// The recursive delete also removes CLR.xml and any files Generate wrote into the skin
        /// folder.
        /// </summary>
        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(root, true);
        }

        void Page(string name, string xml) { File.WriteAllText(Path.Combine(clr, name), xml); }

        /// <summary>
        /// Show raises the form's Load event, and DoEvents drains pending messages so the lists and
        /// combos are filled before a test reads them.
        /// </summary>
        Form1 Start()
        {
            Form1 f = new Form1();
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Searches nested controls too; Single throws when no control or more than one has the
        /// name, so a renamed control fails the test at once.
        /// </summary>
        T Find<T>(string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }

        // Clicks a button and closes each message box it shows; returns how many there were.
        int Click(string name)
        {
            // A WinForms timer ticks on the UI thread, and a modal message box runs its own
            // message loop, so ticks still fire while PerformClick is blocked and closing the box
            // lets it return. A click that shows no box returns before any tick, giving 0.
            int boxes = 0;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // ToList snapshots the open forms first, because closing one removes it from
                // OpenForms and would break the enumeration.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is Form1)).ToList())
                {
                    box.Close();
                    boxes++;
                }
            };
            timer.Start();
            Find<Button>(name).PerformClick();
            timer.Stop();
            return boxes;
        }

        // Writes a menu of (name, background, hyperlink) items to CLR.xml as a Save would, and loads it.
        void Load(string rss, params string[] items)
        {
            // The Config stub's config folder is root itself, so this is the CLR.xml the form
            // reads. Items come in triples: nine strings give indices 0 to 2, and any strings past
            // the last whole triple are ignored by the integer division.
            using (Settings settings = new Settings(Path.Combine(root, "CLR.xml")))
            {
                for (int i = 0; i < items.Length / 3; i++)
                {
                    settings.SetValue("CLR", "menuItemName_" + i, items[3 * i]);
                    settings.SetValue("CLR", "menuItemBg_" + i, items[3 * i + 1]);
                    settings.SetValue("CLR", "menuItemHyperlink_" + i, items[3 * i + 2]);
                }
                // The flag is stored as text, so callers pass "True" or "False".
                settings.SetValue("CLR", "RSSFeedEnabled", rss);
            }
            // Writes the changed files to disk so CLR.xml exists before the Load button is
            // pressed; the assertion then requires that loading shows no message box.
            Settings.SaveCache();
            Assert.Equal(0, Click("button4"));
        }

        /// <summary>
        /// Cast throws if any list item is not a string.
        /// </summary>
        string[] Listed(string name) { return Find<ListBox>(name).Items.Cast<string>().ToArray(); }

        [Fact]
        public void StartListsThePagesWithAnIdThenTheSystemEntries()
        {
            string[] listed = Listed("avail_list");
            // Only the first four are sorted ordinally before comparing, since directory listing
            // order is not fixed; the three system entries must follow in this exact order.
            Assert.Equal(new[] { "myMovingPictures.xml", "myMusicGenres.xml", "myTVSeries.xml", "myWeather.xml" },
                listed.Take(4).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(new[] { "Exit", "Restart", "Shutdown" }, listed.Skip(4));
            Assert.Equal(3, Find<ComboBox>("comboBox5").Items.Count);
            // Three background types and ten fanart choices are expected.
            Assert.Equal(10, Find<ComboBox>("comboBox16").Items.Count);
        }

        [Fact]
        public void PickingAnAvailablePageFillsTheFields()
        {
            ListBox avail = Find<ListBox>("avail_list");
            // The id 2600 comes from the page's id element and the name is the file name; the
            // background and captions are the form's defaults for this page.
            avail.SelectedIndex = avail.Items.IndexOf("myWeather.xml");
            Assert.Equal("2600", Find<TextBox>("new_windowid").Text);
            Assert.Equal("myWeather.xml", Find<TextBox>("new_name").Text);
            Assert.Equal("weatherbg", Find<TextBox>("new_imagepath").Text);
            Assert.Equal("Listen To", Find<TextBox>("new_caption1").Text);
            Assert.Equal("Music", Find<TextBox>("new_caption2").Text);
        }

        [Fact]
        public void BackgroundTypeSwapsThePathAndTheFanartChoice()
        {
            ComboBox type = Find<ComboBox>("comboBox5");
            // comboBox16 sits at the same spot as new_imagepath, so the fanart type shows it and
            // hides the path box and the Browse button, and the label switches to naming an id.
            type.SelectedItem = "Fanart Plugin";
            Assert.Equal("Backdrop Id:", Find<Label>("label14").Text);
            Assert.True(Find<ComboBox>("comboBox16").Visible);
            Assert.False(Find<TextBox>("new_imagepath").Visible);
            Assert.False(Find<Button>("button5").Visible);
            type.SelectedItem = "Multiple Images";
            Assert.Equal("Backdrop Path:", Find<Label>("label14").Text);
            Assert.False(Find<ComboBox>("comboBox16").Visible);
            Assert.True(Find<TextBox>("new_imagepath").Visible);
            type.SelectedItem = "Single Image";
            Assert.Equal("Backdrop Name:", Find<Label>("label14").Text);
        }

        [Fact]
        public void GenerateRefusesFewerThanFourItems()
        {
            // Three items, the last being Exit with hyperlink Exit; Generate must show one box and
            // write neither home file.
            Load("True", "myMusicGenres.xml", "music", "501", "myWeather.xml", "weatherbg", "2600", "Exit", "shutdownbg", "Exit");
            Assert.Equal(1, Click("button2"));
            Assert.False(File.Exists(Path.Combine(clr, "basichome.menu.xml")));
            Assert.False(File.Exists(Path.Combine(clr, "BasicHome.xml")));
        }

        [Fact]
        public void GenerateWritesTheEightHomeFiles()
        {
            Load("True", "myMusicGenres.xml", "Random Music", "501", "myWeather.xml", "weatherbg", "2600",
                "myTVSeries.xml", "Random TVSeries", "9811", "Exit", "shutdownbg", "Exit");
            // One box is expected on success as well.
            Assert.Equal(1, Click("button2"));

            string[] names = { "basichome.menu.xml", "basichome.menu2.xml", "basichome.menu3.xml", "basichome.menu4.xml",
                "common.basichome.latest.xml", "BasicHome.xml", "myHome.xml", "myHomePlugIns.xml" };
            XDocument[] files = names.Select(n => XDocument.Load(Path.Combine(clr, n))).ToArray();
            // One control id per item, counting up from 61700 in menu order; only three hyperlinks
            // appear, so the Exit item contributes no hyperlink element.
            Assert.Equal(new[] { "61700", "61701", "61702", "61703" },
                files[0].Descendants("control").Select(c => (string)c.Element("id")));
            Assert.Equal(new[] { "501", "2600", "9811" }, files[0].Descendants("hyperlink").Select(h => h.Value));
            // The third menu file is expected to hold eight label controls.
            Assert.Equal(8, files[2].Descendants("control").Count(c => (string)c.Element("type") == "label"));

            // The six ids in the latest file are fixed values that BasicHome.xml's visibility
            // rules refer to below.
            Assert.Equal(new[] { "91919994", "91919995", "91919997", "91919998", "91919999", "73071091" },
                files[4].Descendants("id").Select(i => i.Value));

            XElement home = files[5].Root;
            // Ten defines, including the random fanart flags for the TVSeries and Music
            // backgrounds chosen above, and none of the template placeholder text may be left.
            Assert.Equal(10, home.Elements("define").Count());
            Assert.Contains("#useRandomTVSeriesFanart:Yes", home.Elements("define").Select(d => d.Value));
            Assert.Contains("#useRandomMusicScraperFanart:Yes", home.Elements("define").Select(d => d.Value));
            Assert.DoesNotContain("WILL COME HERE", File.ReadAllText(Path.Combine(clr, "BasicHome.xml")));
            string[] visible = home.Descendants("visible").Select(v => v.Value).ToArray();
            // The second item (61701) also counts as focused when control 73071091 from the latest
            // file has focus; the third item is tied to 91919994 in the same way.
            Assert.Contains("[Control.HasFocus(61701)|Control.HasFocus(73071091)]", visible);
            Assert.Contains(visible, v => v.StartsWith("[[Control.HasFocus(61702)|Control.HasFocus(91919994)"));
            // With the RSS flag True, two controls whose description starts with RSS are expected.
            Assert.Equal(2, home.Descendants("control").Count(c => ((string)c.Element("description")).StartsWith("RSS")));
        }

        [Fact]
        public void LoadMapsOldRandomNamesAndSetsTheRssFlag()
        {
            // The stored background "Random Music" is expected to reappear as "Random Music -
            // Scraper" once the item is selected.
            Load("False", "myMusicGenres.xml", "Random Music", "501", "myWeather.xml", "weatherbg", "2600");
            Assert.Equal(new[] { "myMusicGenres.xml", "myWeather.xml" }, Listed("used_list"));
            Assert.False(Find<CheckBox>("checkBox1").Checked);
            Find<ListBox>("used_list").SelectedIndex = 0;
            Assert.Equal("Random Music - Scraper", Find<TextBox>("new_imagepath").Text);
            Assert.Equal("501", Find<TextBox>("new_windowid").Text);

            // A new load ends the update of the selected item: the next add appends.
            Assert.Equal(0, Click("button4"));
            // The fields still hold the first item's values, so this add appends a third copy
            // rather than replacing the selected item.
            Find<ComboBox>("comboBox5").SelectedItem = "Single Image";
            Assert.Equal(0, Click("add_button"));
            Assert.Equal(new[] { "myMusicGenres.xml", "myWeather.xml", "myMusicGenres.xml" }, Listed("used_list"));
        }

        // Picks an available page, chooses a background type and adds or updates the menu item.
        void Add(string page, string type)
        {
            // Selecting a page fills the fields first, so the background type set next decides
            // what is stored.
            ListBox avail = Find<ListBox>("avail_list");
            avail.SelectedIndex = avail.Items.IndexOf(page);
            Find<ComboBox>("comboBox5").SelectedItem = type;
            Assert.Equal(0, Click("add_button"));
        }

        [Fact]
        public void AddIsRefusedWithoutANameOrABackgroundType()
        {
            // With a name but no background type, add must be refused with one box; with a type
            // but an empty name, it must be refused again, and nothing is added either time.
            Find<TextBox>("new_name").Text = "Music";
            Assert.Equal(1, Click("add_button"));
            Find<ComboBox>("comboBox5").SelectedItem = "Single Image";
            Find<TextBox>("new_name").Text = "";
            Assert.Equal(1, Click("add_button"));
            Assert.Empty(Listed("used_list"));
        }

        [Fact]
        public void AddAppendsAndUpdatesTheSelectedItem()
        {
            Add("myMusicGenres.xml", "Single Image");
            // With the fanart type, the choice in comboBox16 becomes the item's image path, as the
            // later check for "Random TVSeries" shows.
            Find<ComboBox>("comboBox16").SelectedItem = "Random TVSeries";
            Add("myTVSeries.xml", "Fanart Plugin");
            Assert.Equal(new[] { "myMusicGenres.xml", "myTVSeries.xml" }, Listed("used_list"));

            ListBox used = Find<ListBox>("used_list");
            used.SelectedIndex = 1;
            Assert.Equal("9811", Find<TextBox>("new_windowid").Text);
            Assert.Equal("Random TVSeries", Find<TextBox>("new_imagepath").Text);
            Find<TextBox>("new_name").Text = "TV Series";
            // With an item selected, add replaces that entry in place instead of appending.
            Assert.Equal(0, Click("add_button"));
            Assert.Equal(new[] { "myMusicGenres.xml", "TV Series" }, Listed("used_list"));
        }

        [Fact]
        public void RemoveAndMoveKeepBothListsInStep()
        {
            // Items a, b and c get backgrounds ba, bb and bc and hyperlinks 1 to 3.
            Load("True", "a", "ba", "1", "b", "bb", "2", "c", "bc", "3");
            ListBox used = Find<ListBox>("used_list");
            // Up with nothing selected, and then Up at index 0, must both leave the order
            // unchanged.
            Click("up_button");
            used.SelectedIndex = 0;
            Click("up_button");
            Assert.Equal(new[] { "a", "b", "c" }, Listed("used_list"));
            // Down at index 0 swaps a and b, and the selection follows the item to index 1.
            Click("down_button");
            Assert.Equal(new[] { "b", "a", "c" }, Listed("used_list"));
            Assert.Equal(1, used.SelectedIndex);
            used.SelectedIndex = 2;
            // Down on the last item changes nothing, then Up moves c from index 2 to 1, giving b,
            // c, a with c selected.
            Click("down_button");
            Click("up_button");
            Assert.Equal(new[] { "b", "c", "a" }, Listed("used_list"));
            // Remove drops the selected c, leaving b, a.
            Click("remove_button");
            Assert.Equal(new[] { "b", "a" }, Listed("used_list"));
            // Nothing is selected after a remove: add appends the removed item's fields.
            Find<ComboBox>("comboBox5").SelectedItem = "Single Image";
            Assert.Equal(0, Click("add_button"));
            Assert.Equal(new[] { "b", "a", "c" }, Listed("used_list"));
            used.SelectedIndex = 1;
            // Index 1 is a, and its background is still ba after the moves, a remove and an add,
            // which shows the background list moved with the names.
            Assert.Equal("ba", Find<TextBox>("new_imagepath").Text);
        }

        [Fact]
        public void SaveThenLoadGivesTheSameMenu()
        {
            Add("myWeather.xml", "Single Image");
            // Exit with Multiple Images keeps its default backdrop, shutdownbg, which must survive
            // the save.
            Add("Exit", "Multiple Images");
            Find<CheckBox>("checkBox1").Checked = false;
            // Save writes the menu and the cleared RSS flag; its message box count is not checked.
            Click("button6");

            form.Dispose();
            // A new form starts with an empty menu, so everything asserted next comes from the
            // saved settings through Load.
            form = Start();
            Assert.Equal(0, Click("button4"));
            Assert.Equal(new[] { "myWeather.xml", "Exit" }, Listed("used_list"));
            Assert.False(Find<CheckBox>("checkBox1").Checked);
            Find<ListBox>("used_list").SelectedIndex = 1;
            Assert.Equal("shutdownbg", Find<TextBox>("new_imagepath").Text);
        }
    }
}
