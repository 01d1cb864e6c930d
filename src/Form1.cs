/*
 * Builds a menu editor for the CLR skin. Menu entries are modelled as menuItem objects kept in two
 * lists: the candidates in AvailmenuItems and the chosen entries in menuItems. SetupForm fills the
 * candidate list by scanning the skin folder's window XML files and adding three fixed power
 * entries. LoadBasichomeXML reads saved entries from CLR.xml into menuItems and used_list and
 * records which entries point at certain windows. DoSave writes menuItems back to the same keys.
 * GetMenuLength and formatXMLChar help turn entries into text by measuring a caption and escaping
 * markup characters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

using System.IO;

using MediaPortal.Profile;
using MediaPortal.Configuration;
using MediaPortal.Util;

namespace CLRMenuEditor
{
  //-----------------------------------------------------
  public partial class Form1 : Form
  {
      StringBuilder rawXML = new StringBuilder();
      /// <summary>
      /// Filled in step with avail_list by SetupForm, so an index in the list box matches the same
      /// menuItem here.
      /// </summary>
      List<menuItem> AvailmenuItems = new List<menuItem>();
      List<menuItem> menuItems = new List<menuItem>();
      /// <summary>
      /// These ids hold the generated id of the loaded entry whose hyperlink matches a particular
      /// window number; LoadBasichomeXML sets them and they stay 0 when no entry matches.
      /// </summary>
      private int idPictures;
      private int idMusic1;
      private int idMusic2;
      private int idMusic3;
      private int idMusic4;
      private int idTV1;
      private int idTV2;
      private int idTV3;
      private int idMovingPictures1;
      private int idMovingPictures2;
      private int idTVSeries;
      
      StringBuilder rawXMLDefineTags = new StringBuilder();
      StringBuilder rawXMLBg = new StringBuilder();
      List<bgItem> bgItems = new List<bgItem>();
      /// <summary>
      /// Same role as the int ids above for the window 2600 entry, kept as the id string and left
      /// empty when no entry has that hyperlink.
      /// </summary>
      string idWeather = string.Empty;
      /// <summary>
      /// Holds the stored RSS setting as text; LoadBasichomeXML sets it to "True" when the key is
      /// missing or empty.
      /// </summary>
      string rssFeedEnabled = string.Empty;
      int updateIndex = 999;

      private IContainer components;
      private Button button2;
      private Button button4;
      private TabControl tabControl1;
      private TabPage tabPage1;
      private GroupBox groupBox4;
      private Button button5;
      private ComboBox comboBox16;
      private Label label26;
      private ComboBox comboBox5;
      private Label label25;
      private Label label14;
      private Button add_button;
      private TextBox new_imagepath;
      private Label label3;
      private Label label1;
      private TextBox new_name;
      private TextBox new_windowid;
      private GroupBox groupBox1;
      private ListBox avail_list;
      private GroupBox groupBox16;
      private Button remove_button;
      private ListBox used_list;
      private Button down_button;
      private Button up_button;
      private TextBox new_caption2;
      private TextBox new_caption1;
      private Label label2;
      private Button button6;
      private GroupBox groupBox2;
      private CheckBox checkBox1;

      public Form1()
    {
      // Designer controls must exist before MyInit runs, because SetupForm clears and fills the
      // combo boxes and avail_list.
      InitializeComponent();
      MyInit();
    }

    private void MyInit()
    {
      SetupForm();
    }

    private void SetupForm()
    {
      try
      {
        // combo boxes
        comboBox5.Enabled = true;
        // Clearing first means a repeated call does not duplicate the choices.
        comboBox5.Items.Clear();
        comboBox5.Items.Add("Single Image");
        comboBox5.Items.Add("Multiple Images");
        comboBox5.Items.Add("Fanart Plugin"); 

        // combo boxes
        comboBox16.Enabled = true;
        comboBox16.Items.Clear();
        // These labels are the names that LoadBasichomeXML maps older stored background values
        // onto, such as "Random Games" becoming "Random Games - User Defined".
        comboBox16.Items.Add("Random Games - User Defined");
        comboBox16.Items.Add("Random Movies - User Defined");
        comboBox16.Items.Add("Random Movies - Scraper");
        comboBox16.Items.Add("Random MovingPictures");
        comboBox16.Items.Add("Random Music - User Defined");
        comboBox16.Items.Add("Random Music - Scraper");
        comboBox16.Items.Add("Random Pictures - User Defined");
        comboBox16.Items.Add("Random Plugins - User Defined");
        comboBox16.Items.Add("Random TV - User Defined");
        comboBox16.Items.Add("Random TVSeries");

        avail_list.Enabled = true;
        avail_list.Items.Clear();

        menuItem item;
        // get list of all skin windows xml pages
        string skinPath = Config.GetFolder(Config.Dir.Skin) + "\\CLR";
        // If the skin folder is missing, GetFiles throws and the outer catch shows the error, so
        // only the entries already added stay in the lists.
        DirectoryInfo d = new DirectoryInfo(skinPath);
        FileInfo[] files = d.GetFiles("*.xml");
        foreach (FileInfo file in files)
        {
          string fileName = file.Name;
          bool exclude = false;
          // StartsWith here is case-sensitive, which is why some prefixes are listed in both
          // cases; a file named "DIALOG.xml" would still be shown.
          if (fileName.StartsWith("common")) { exclude = true; }
          else if (fileName.StartsWith("Common")) { exclude = true; }
          else if (fileName.StartsWith("dialog")) { exclude = true; }
          else if (fileName.StartsWith("Dialog")) { exclude = true; }
          else if (fileName.StartsWith("references")) { exclude = true; }
          else if (fileName.StartsWith("fonts")) { exclude = true; }
          else if (fileName.StartsWith("time")) { exclude = true; }
          else if (fileName.StartsWith("splashscreen")) { exclude = true; }
          else if (fileName.StartsWith("topbar")) { exclude = true; }
          else if (fileName.StartsWith("wizard")) { exclude = true; }
          else if (fileName.StartsWith("clr")) { exclude = true; }
          else if (fileName.StartsWith("CLR")) { exclude = true; }
          else if (fileName.StartsWith(".watched")) { exclude = true; }
          if (!exclude)
          {
            // show the windows ids
            XPathDocument doc;
            // A file that cannot be parsed is reported and skipped, so one bad page does not stop
            // the scan.
            try { doc = new XPathDocument(file.FullName); }
            catch (Exception e1) { MessageBox.Show(e1.ToString(), "Error"); continue; }
            XPathNavigator nav = doc.CreateNavigator();
            XPathNodeIterator iter = nav.Select("/window/id");
            
            // show only if we have a window id, some of the pages can have no window id
            if (iter.Count > 0)
            {
              // Only the first /window/id node is used, and its text becomes the hyperlink that
              // the saved menu stores.
              iter.MoveNext();
              item = new menuItem();
              item.name = fileName;
              item.hyperlink = iter.Current.Value;
              item.imagePath = getFolderName(fileName);
              // Every candidate starts with the same placeholder captions; the user edits them
              // after moving the item into the menu.
              item.caption1 = "Listen To";
              item.caption2 = "Music";
              avail_list.Items.Add(item.name);
              AvailmenuItems.Add(item);
            }
          } // end not exclude
        }
        
        // Exit, Restart and Shutdown have no window XML, so they are added by hand, using their
        // own name as the hyperlink and sharing one background.
        item = new menuItem();
        item.name = "Exit";
        item.hyperlink = "Exit";
        item.imagePath = "shutdownbg";
        item.caption1 = "Listen To";
        item.caption2 = "Music";
        avail_list.Items.Add(item.name);
        AvailmenuItems.Add(item);

        item = new menuItem();
        item.name = "Restart";
        item.hyperlink = "Restart";
        item.imagePath = "shutdownbg";
        item.caption1 = "Listen To";
        item.caption2 = "Music";
        avail_list.Items.Add(item.name);
        AvailmenuItems.Add(item);

        item = new menuItem();
        item.name = "Shutdown";
        item.hyperlink = "Shutdown";
        item.imagePath = "shutdownbg";
        item.caption1 = "Listen To";
        item.caption2 = "Music";
        avail_list.Items.Add(item.name);
        AvailmenuItems.Add(item);

      }
      catch (Exception e1)
      {
        MessageBox.Show(e1.ToString(), "Error");
      }

    }

    /// <summary>
    /// Picks a background folder by the first keyword found in the lower-cased file name, falling
    /// back to "pluginsbg". The order of the tests matters: "tvguide.xml" matches "guide" and gets
    /// "tvguide", "mytvseries.xml" matches "tvseries" before the plain "tv" test, and
    /// "musicvideos.xml" gets "movies" because "video" is tested before "music".
    /// </summary>
    private string getFolderName(string s) 
    {
      string name = s.ToLower();
      string folder = "pluginsbg";

      if (name.IndexOf("emulator") >= 0) 
      {
        folder = "emulator";
      }
      else if (name.IndexOf("programs") >= 0) 
      {
        folder = "games";
      }
      else if (name.IndexOf("lastfm") >= 0) 
      {
        folder = "lastfm";
      }
      else if (name.IndexOf("lyrics") >= 0) 
      {
        folder = "lyrics";
      }
      else if (name.IndexOf("mediaslayer") >= 0) 
      {
        folder = "movies";
      }
      else if (name.IndexOf("films") >= 0) 
      {
        folder = "movies";
      }
      else if (name.IndexOf("movingpictures") >= 0) 
      {
        folder = "movies";
      }
      else if (name.IndexOf("video") >= 0) 
      {
        folder = "movies";
      }
      else if (name.IndexOf("dvd") >= 0) 
      {
        folder = "movies";
      }
      else if (name.IndexOf("youtube") >= 0) 
      {
        folder = "movies";
      }
      else if (name.IndexOf("globalsearch") >= 0) 
      {
        folder = "music";
      }
      else if (name.IndexOf("music") >= 0) 
      {
        folder = "music";
      }
      else if (name.IndexOf("mvids") >= 0) 
      {
        folder = "music";
      }
      else if (name.IndexOf("pics") >= 0) 
      {
        folder = "pictures";
      }
      else if (name.IndexOf("radio") >= 0) 
      {
        folder = "radio";
      }
      else if (name.IndexOf("settings") >= 0) 
      {
        folder = "settings";
      }
      else if (name.IndexOf("mynumberplace") >= 0) 
      {
        folder = "suduko";
      }
      else if (name.IndexOf("tetris") >= 0) 
      {
        folder = "tetris";
      }
      else if (name.IndexOf("guide") >= 0) 
      {
        folder = "tvguide";
      }
      else if (name.IndexOf("4tr") >= 0) 
      {
        folder = "tv";
      }
      else if (name.IndexOf("tvseries") >= 0) 
      {
        folder = "tvseries";
      }
      else if (name.IndexOf("tv") >= 0) 
      {
        folder = "tv";
      }
      else if (name.IndexOf("dripper") >= 0) 
      {
        folder = "tv";
      }
      else if (name.IndexOf("weather") >= 0) 
      {
        folder = "weatherbg";
      }
      else if (name.IndexOf("map") >= 0) 
      {
        folder = "worldmap";
      }
      return folder;
    }

    private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {

    }

    /// <summary>
    /// Turns user text into XML-safe text. The ampersand is replaced first so that the entities
    /// added by the later replacements are not escaped again; for example Tom &amp; "Jerry" becomes
    /// Tom &amp;amp; &amp;quot;Jerry&amp;quot;.
    /// </summary>
    private string formatXMLChar( string s)
    {
      s = s.Replace("&", "&amp;");
      // Text that was already escaped is doubled by the step above: "a &amp; b" becomes "a
      // &amp;amp; b". This collapses it back to "a &amp; b".
      s = s.Replace("&amp;amp;", "&amp;"); // if user pasted in, could be amber
      s = s.Replace("<", "&lt;");
      s = s.Replace(">", "&gt;");
      s = s.Replace("\"", "&quot;");
      s = s.Replace("'", "&#39;");
      return s;
    }

    private void DoSave()
    {
      int i = 0;

      // Settings writes to CLR.xml in the MediaPortal config folder, the same file
      // LoadBasichomeXML reads.
      String xmlfile = MediaPortal.Configuration.Config.GetFile(Config.Dir.Config, "CLR.xml");
      using (MediaPortal.Profile.Settings xmlwriter = new MediaPortal.Profile.Settings(xmlfile))
      {
        // remove all items
        int j = 0;
        if (File.Exists(xmlfile))
        {
          try
          {
            // Removes all five keys for indices 0 to 39, so a menu that has shrunk leaves no stale
            // entries behind. Any error during removal is ignored and the save continues.
            do
            {
              xmlwriter.RemoveEntry("CLR", "menuItemName_" + j);
              xmlwriter.RemoveEntry("CLR", "menuItemBg_" + j);
              xmlwriter.RemoveEntry("CLR", "menuItemHyperlink_" + j);
              xmlwriter.RemoveEntry("CLR", "menuItemCaption1_" + j);
              xmlwriter.RemoveEntry("CLR", "menuItemCaption2_" + j);
              j++;
            } while (j < 40);
          }
          catch
          {
          }
        }
        
        j = 0;
        // The entries are written with indices 0, 1, 2 and so on in list order, so the saved order
        // is the order shown in used_list.
        foreach (menuItem m in menuItems)
        {
          xmlwriter.SetValue("CLR", "menuItemName_" + i, m.name);
          xmlwriter.SetValue("CLR", "menuItemBg_" + i, m.imagePath);
          xmlwriter.SetValue("CLR", "menuItemHyperlink_" + i, m.hyperlink);
          xmlwriter.SetValue("CLR", "menuItemCaption1_" + i, m.caption1);
          xmlwriter.SetValue("CLR", "menuItemCaption2_" + i, m.caption2);
          i++;
        }

        // rss feed
        xmlwriter.SetValue("CLR", "RSSFeedEnabled", checkBox1.Checked);

      } // using (xmlwriter)
      // Runs after the using block has disposed the writer, so the cached settings are flushed to
      // disk only once all keys are set.
      MediaPortal.Profile.Settings.SaveCache();
    }

    /// <summary>
    /// Rebuilds menuItems and used_list from CLR.xml. f advances only when an entry is found, so
    /// reading stops in effect at the first missing index. i limits the loop to 40 passes, which
    /// means at most 40 entries are loaded.
    /// </summary>
    private void LoadBasichomeXML()
    {
      
      int f = 0;
      int i = 0;

      using (MediaPortal.Profile.Settings xmlreader = new MediaPortal.Profile.Settings(MediaPortal.Configuration.Config.GetFile(Config.Dir.Config, "CLR.xml")))
      {
        do
        {
          if (xmlreader.GetValueAsString("CLR", "menuItemName_" + f, "") != "")
          {
            menuItem m = new menuItem();
            // Each loaded entry gets a generated id starting at 61700, so the third entry (f = 2)
            // gets "61702".
            m.id = (61700 + f).ToString();
            m.name = xmlreader.GetValueAsString("CLR", "menuItemName_" + f, "");
            m.imagePath = xmlreader.GetValueAsString("CLR", "menuItemBg_" + f, "");

            // handle changes in random page names
            if (m.imagePath != null && m.imagePath.Equals("Random Games"))
            {
              m.imagePath = "Random Games - User Defined";
            }
            else if (m.imagePath != null && m.imagePath.Equals("Random Movies"))
            {
              m.imagePath = "Random Movies - User Defined";
            }
            else if (m.imagePath != null && m.imagePath.Equals("Random Music"))
            {
              m.imagePath = "Random Music - Scraper";
            }
            else if (m.imagePath != null && m.imagePath.Equals("Random Pictures"))
            {
              m.imagePath = "Random Pictures - User Defined";
            }
            else if (m.imagePath != null && m.imagePath.Equals("Random Plugins"))
            {
              m.imagePath = "Random Plugins - User Defined";
            }
            else if (m.imagePath != null && m.imagePath.Equals("Random TV"))
            {
              m.imagePath = "Random TV - User Defined";
            } 
            m.hyperlink = xmlreader.GetValueAsString("CLR", "menuItemHyperlink_" + f, "");
            m.caption1 = xmlreader.GetValueAsString("CLR", "menuItemCaption1_" + f, "");
            m.caption2 = xmlreader.GetValueAsString("CLR", "menuItemCaption2_" + f, "");
            // menuItems and used_list are filled together, so the same index refers to the same
            // item in both.
            menuItems.Add(m);
            used_list.Items.Add(m.name);

            // get tags
            if (m.hyperlink.Equals("2")) 
            {
              idPictures = Int32.Parse(m.id);
            }
            else if (m.hyperlink.Equals("501")) 
            {
              idMusic1 = Int32.Parse(m.id);
            }
            else if (m.hyperlink.Equals("504")) 
            {
              idMusic2 = Int32.Parse(m.id);  
            }
            else if (m.hyperlink.Equals("510")) 
            {
              idMusic3 = Int32.Parse(m.id);  
            }
            else if (m.hyperlink.Equals("500"))
            {
              idMusic4 = Int32.Parse(m.id);  
            }
            else if (m.hyperlink.Equals("96742")) 
            {
              idMovingPictures1 = Int32.Parse(m.id);
            }
            else if (m.hyperlink.Equals("3001"))
            {
              idMovingPictures2 = Int32.Parse(m.id);
            }
            else if (m.hyperlink.Equals("9811")) 
            {
              idTVSeries = Int32.Parse(m.id);
            }
            else if (m.hyperlink.Equals("2600"))
            {
              idWeather = m.id;  
            }
            else if (m.hyperlink.Equals("1")) 
            {
              idTV1 = Int32.Parse(m.id);
            }
            else if (m.hyperlink.Equals("600"))
            {
                idTV2 = Int32.Parse(m.id);
            }
            else if (m.hyperlink.Equals("603"))
            {
                idTV3 = Int32.Parse(m.id);
            }
            f++;
          }
          i++;
        } while (i < 40);

        // rss feed
        rssFeedEnabled = xmlreader.GetValueAsString("CLR", "RSSFeedEnabled", "");
        // A stored value other than "True", for example "False", unchecks the box; a missing or
        // empty value defaults to checked.
        if (rssFeedEnabled != null && rssFeedEnabled.Length > 0 )
        {
          if (rssFeedEnabled.Equals("True")) 
          {
            checkBox1.Checked = true;
          }
          else 
          {
            checkBox1.Checked = false;
          }
        } 
        else 
        {
          rssFeedEnabled = "True";
          checkBox1.Checked = true;
        }
      } // using (xmlreader)
    }

    /// <summary>
    /// Matches a string made only of digits; an empty string does not match, so it is not treated
    /// as a number.
    /// </summary>
    private static Regex _isNumber = new Regex(@"^\d+$");

    public static bool IsInteger(string theValue)
    {
      Match m = _isNumber.Match(theValue);
      return m.Success;
    }

    /// <summary>
    /// Measures a caption. A numeric caption is read as a string id in the English language file,
    /// and the method returns the length of that string's text. Any other caption returns its own
    /// length, so "Music" gives 5.
    /// </summary>
    private int GetMenuLength(string s) 
    {
      if (IsInteger(s))
      {
        // get length
        int l = 0;

        try
        {
          XPathDocument doc = new XPathDocument(Config.GetFolder(Config.Dir.Language) + "\\strings_en.xml");
          XPathNavigator nav = doc.CreateNavigator();
          // The id is built into the XPath expression as text; IsInteger has already limited it to
          // digits.
          XPathExpression exp = nav.Compile("/Language/Section/String[@id='" + s + "']");
          XPathNodeIterator iter = nav.Select(exp);

          if (iter.Count > 0)
          {
            // If several strings share the id, the length of the last one is kept.
            while (iter.MoveNext())
            {
              l = iter.Current.Value.Length;
            }
          }
        }
        catch (Exception e1)
        {
          Console.WriteLine("Error: " + e1.ToString());
        }
        // Returns 0 when the id is not found or the language file cannot be read, because the
        // error is only written to the console.
        return l;
      }
      else 
      {
        return s.Length;
      }
    }
  
  } // endclass Form1
} // endnamespace
