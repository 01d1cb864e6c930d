/*
 * Builds a MediaPortal home-screen skin from a list of menu items the user edits, then writes the
 * skin's XML files. The list handlers keep menuItems and used_list aligned index for index, and
 * updateIndex 999 means the next add appends instead of replacing. The generate click gives each
 * item an id, records which id belongs to which window hyperlink, and writes each file by filling
 * the shared rawXML builder and then flushing it. BasicHome.xml is the exception: it is built from
 * rawXML, with rawXMLBg and rawXMLDefineTags spliced in at placeholder comments.
 * makeMultiImagePart2_Horizontal fills rawXMLBg, using getFanartTag for textures and
 * getBgVisibilityTag_Horizontal for visibility.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using MediaPortal.Configuration;
using System.Collections;

namespace CLRMenuEditor {
    public partial class Form1 : Form {

        /// <summary>
        /// Appends one group of full-screen background controls to rawXMLBg for each distinct
        /// imagePath among the menu items. After the loop, three plain string replacements widen a
        /// focus condition into an OR group. The condition rewritten is the one for a recorded id
        /// plus 700. For example, with idTVSeries 61004 every "Control.HasFocus(61704)" becomes a
        /// bracketed OR of that id and two fixed ids. The id fields are read as they were last set
        /// by button2_Click or reset by button4_Click, so an item whose hyperlink is absent leaves
        /// the pattern as id 0 plus 700, which is "Control.HasFocus(700)".
        /// </summary>
        private void makeMultiImagePart2_Horizontal(string layout) {
            // The Hashtable is used only to remove duplicates. Add throws on a repeated key, and a
            // null imagePath throws too, and the empty catch swallows both, so each path is kept
            // once. Hashtable enumeration order is unspecified, so the BACKGROUND numbers need not
            // follow menu order.
            Hashtable ht = new Hashtable();
            foreach (menuItem item in this.menuItems) {
                try {
                    ht.Add(item.imagePath, item.imagePath);//for list of unique backgrounds
                } catch{}
            }

            // Numbers the description of each control group. It rises once per distinct path,
            // however many controls that path emits.
            int ibg = 0;
            foreach (string value in ht.Values) {
                // The match is case-insensitive. The texture is a fixed string rather than value;
                // value only selects which menu items make the control visible.
                if (value.ToLower().IndexOf("weatherbg") >= 0) {
                    rawXMLBg.AppendLine("<control>");
                    rawXMLBg.AppendLine("  <description>BACKGROUND " + ibg.ToString() + "</description>");
                    rawXMLBg.AppendLine("  <id>0</id>");
                    rawXMLBg.AppendLine("  <type>image</type>");
                    rawXMLBg.AppendLine("  <posX>0</posX>");
                    rawXMLBg.AppendLine("  <posY>0</posY>");
                    rawXMLBg.AppendLine("  <width>1280</width>");
                    rawXMLBg.AppendLine("  <height>720</height>");
                    rawXMLBg.AppendLine("  <shouldCache>true</shouldCache>");
                    rawXMLBg.AppendLine("  <texture>Animations//weatherbg//#infoservice.weather.today.img.small.filenamewithoutext//weather.jpg</texture>");
                    rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]</visible>");
                    rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                    rawXMLBg.AppendLine("</control>");
                    rawXMLBg.AppendLine(" ");
                } else if (value.ToLower().IndexOf("music") >= 0) {//no backdrop, use nowplaying...
                    // getFilenameOnly strips directories, and a dot after the first character
                    // marks a single file. For example, "Media\\music.jpg" gives "music.jpg",
                    // whose dot is at 5, so a plain image is emitted. A folder such as
                    // "C:\\Backdrops\\Music" has no dot and falls through.
                    if (getFilenameOnly(value).IndexOf(".") > 0) {//specific image, no random
                        rawXMLBg.AppendLine("<control>");
                        rawXMLBg.AppendLine("  <description>BACKGROUND " + ibg.ToString() + "</description>");
                        rawXMLBg.AppendLine("  <id>0</id>");
                        rawXMLBg.AppendLine("  <type>image</type>");
                        rawXMLBg.AppendLine("  <posX>0</posX>");
                        rawXMLBg.AppendLine("  <posY>0</posY>");
                        rawXMLBg.AppendLine("  <width>1280</width>");
                        rawXMLBg.AppendLine("  <height>720</height>");
                        rawXMLBg.AppendLine("  <shouldCache>true</shouldCache>");
                        rawXMLBg.AppendLine("  <texture>" + value + "</texture>");
                        rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]</visible>");
                        rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                        rawXMLBg.AppendLine("</control>");
                        rawXMLBg.AppendLine(" ");
                    } else if (value.StartsWith("Random")) {
                        rawXMLBg.AppendLine("<control>");
                        rawXMLBg.AppendLine("  <description>BACKGROUND " + ibg.ToString() + "_1</description>");
                        rawXMLBg.AppendLine("  <id>0</id>");
                        rawXMLBg.AppendLine("  <type>image</type>");
                        rawXMLBg.AppendLine("  <posX>0</posX>");
                        rawXMLBg.AppendLine("  <posY>0</posY>");
                        rawXMLBg.AppendLine("  <width>1280</width>");
                        rawXMLBg.AppendLine("  <height>720</height>");
                        rawXMLBg.AppendLine("  <texture>" + getFanartTag(value, true) + "</texture>");
                        // Equals is exact, so only the bare "Random Music" key gets the extra
                        // negated condition. "Random Music - Scraper" takes the else branch.
                        if (value.Equals("Random Music")) {//no backdrop, use nowplaying...
                            rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+Control.isvisible(91919297)+![Control.isvisible(91919294)]</visible>");
                        } else {
                            rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+Control.isvisible(91919297)</visible>");
                        }
                        rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                        rawXMLBg.AppendLine("</control>");
                        rawXMLBg.AppendLine(" ");

                        rawXMLBg.AppendLine("<control>");
                        rawXMLBg.AppendLine("  <description>BACKGROUND " + ibg.ToString() + "_2</description>");
                        rawXMLBg.AppendLine("  <id>0</id>");
                        rawXMLBg.AppendLine("  <type>image</type>");
                        rawXMLBg.AppendLine("  <posX>0</posX>");
                        rawXMLBg.AppendLine("  <posY>0</posY>");
                        rawXMLBg.AppendLine("  <width>1280</width>");
                        rawXMLBg.AppendLine("  <height>720</height>");
                        rawXMLBg.AppendLine("  <texture>" + getFanartTag(value, false) + "</texture>");
                        // Same exact-match test as for the first control, applied to the second
                        // control's condition.
                        if (value.Equals("Random Music")) {//no backdrop, use nowplaying...
                            rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+Control.isvisible(91919298)+![Control.isvisible(91919294)]</visible>");
                        } else {
                            rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+Control.isvisible(91919298)</visible>");
                        }
                        rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                        rawXMLBg.AppendLine("</control>");
                        rawXMLBg.AppendLine(" ");
                    } else {
                        // Any other music path is treated as a folder. A multiimage control cycles
                        // its images in random order and loops, with the per-image and fade times
                        // given here.
                        rawXMLBg.AppendLine("<control>");
                        rawXMLBg.AppendLine("  <description>BACKGROUND " + ibg.ToString() + "</description>");
                        rawXMLBg.AppendLine("  <id>0</id>");
                        rawXMLBg.AppendLine("  <type>multiimage</type>");
                        rawXMLBg.AppendLine("  <posX>0</posX>");
                        rawXMLBg.AppendLine("  <posY>0</posY>");
                        rawXMLBg.AppendLine("  <width>1280</width>");
                        rawXMLBg.AppendLine("  <height>720</height>");
                        rawXMLBg.AppendLine("  <imagepath>" + value + "</imagepath>");
                        rawXMLBg.AppendLine("  <timeperimage>60000</timeperimage>");
                        rawXMLBg.AppendLine("  <fadetime>1000</fadetime>");
                        rawXMLBg.AppendLine("  <loop>yes</loop>");
                        rawXMLBg.AppendLine("  <randomize>True</randomize>");
                        rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]</visible>");
                        rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                        rawXMLBg.AppendLine("</control>");
                        rawXMLBg.AppendLine(" ");
                    }


                    // These two controls are emitted for every music path, after whichever base
                    // control was chosen. Each also requires player.hasmedia and its own
                    // Control.isvisible condition.
                    rawXMLBg.AppendLine("<control>");
                    rawXMLBg.AppendLine("  <description>FANART BACKGROUND " + ibg.ToString() + "_1</description>");
                    rawXMLBg.AppendLine("  <id>0</id>");
                    rawXMLBg.AppendLine("  <type>image</type>");
                    rawXMLBg.AppendLine("  <posX>0</posX>");
                    rawXMLBg.AppendLine("  <posY>0</posY>");
                    rawXMLBg.AppendLine("  <width>1280</width>");
                    rawXMLBg.AppendLine("  <height>720</height>");
                    rawXMLBg.AppendLine("  <texture>#fanarthandler.music.backdrop1.play</texture>");
                    rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+player.hasmedia+Control.isvisible(91919295)</visible>");
                    rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                    rawXMLBg.AppendLine("</control>");
                    rawXMLBg.AppendLine(" ");

                    // Second music backdrop control; it differs from the first only in its
                    // backdrop property and the control id it checks.
                    rawXMLBg.AppendLine("<control>");
                    rawXMLBg.AppendLine("  <description>FANART BACKGROUND " + ibg.ToString() + "_2</description>");
                    rawXMLBg.AppendLine("  <id>0</id>");
                    rawXMLBg.AppendLine("  <type>image</type>");
                    rawXMLBg.AppendLine("  <posX>0</posX>");
                    rawXMLBg.AppendLine("  <posY>0</posY>");
                    rawXMLBg.AppendLine("  <width>1280</width>");
                    rawXMLBg.AppendLine("  <height>720</height>");
                    rawXMLBg.AppendLine("  <texture>#fanarthandler.music.backdrop2.play</texture>");
                    rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+player.hasmedia+Control.isvisible(91919296)</visible>");
                    rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                    rawXMLBg.AppendLine("</control>");
                    rawXMLBg.AppendLine(" ");



                } else if (getFilenameOnly(value).IndexOf(".") > 0) {//specific image, no random
                    // Non-music, non-weather path whose file name has a dot: a single cached image
                    // shown while any matching menu item has focus.
                    rawXMLBg.AppendLine("<control>");
                    rawXMLBg.AppendLine("  <description>BACKGROUND " + ibg.ToString() + "</description>");
                    rawXMLBg.AppendLine("  <id>0</id>");
                    rawXMLBg.AppendLine("  <type>image</type>");
                    rawXMLBg.AppendLine("  <posX>0</posX>");
                    rawXMLBg.AppendLine("  <posY>0</posY>");
                    rawXMLBg.AppendLine("  <width>1280</width>");
                    rawXMLBg.AppendLine("  <height>720</height>");
                    rawXMLBg.AppendLine("  <shouldCache>true</shouldCache>");
                    rawXMLBg.AppendLine("  <texture>" + value + "</texture>");
                    rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]</visible>");
                    rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                    rawXMLBg.AppendLine("</control>");
                    rawXMLBg.AppendLine(" ");
                } else if (value.StartsWith("Random")) {
                    // Random fanart key outside the music group, emitted as the same
                    // backdrop1/backdrop2 pair described in the music branch.
                    rawXMLBg.AppendLine("<control>");
                    rawXMLBg.AppendLine("  <description>BACKGROUND " + ibg.ToString() + "_1</description>");
                    rawXMLBg.AppendLine("  <id>0</id>");
                    rawXMLBg.AppendLine("  <type>image</type>");
                    rawXMLBg.AppendLine("  <posX>0</posX>");
                    rawXMLBg.AppendLine("  <posY>0</posY>");
                    rawXMLBg.AppendLine("  <width>1280</width>");
                    rawXMLBg.AppendLine("  <height>720</height>");
                    rawXMLBg.AppendLine("  <texture>" + getFanartTag(value, true) + "</texture>");
                    // The bare "Random Music" key cannot reach this branch, because the music test
                    // above catches every key containing "music". This check therefore never
                    // succeeds here.
                    if (value.Equals("Random Music")) {//no backdrop, use nowplaying...
                        rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+Control.isvisible(91919297)+![Control.isvisible(91919294)]</visible>");
                    } else {
                        rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+Control.isvisible(91919297)</visible>");
                    }
                    rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                    rawXMLBg.AppendLine("</control>");
                    rawXMLBg.AppendLine(" ");

                    rawXMLBg.AppendLine("<control>");
                    rawXMLBg.AppendLine("  <description>BACKGROUND " + ibg.ToString() + "_2</description>");
                    rawXMLBg.AppendLine("  <id>0</id>");
                    rawXMLBg.AppendLine("  <type>image</type>");
                    rawXMLBg.AppendLine("  <posX>0</posX>");
                    rawXMLBg.AppendLine("  <posY>0</posY>");
                    rawXMLBg.AppendLine("  <width>1280</width>");
                    rawXMLBg.AppendLine("  <height>720</height>");
                    rawXMLBg.AppendLine("  <texture>" + getFanartTag(value, false) + "</texture>");
                    if (value.Equals("Random Music")) {//no backdrop, use nowplaying...
                        rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+Control.isvisible(91919298)+![Control.isvisible(91919294)]</visible>");
                    } else {
                        rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]+Control.isvisible(91919298)</visible>");
                    }
                    rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                    rawXMLBg.AppendLine("</control>");
                    rawXMLBg.AppendLine(" ");

                } else {
                    // Fallback for folder paths that are neither music nor weather, emitted as a
                    // looping randomized multiimage control.
                    rawXMLBg.AppendLine("<control>");
                    rawXMLBg.AppendLine("  <description>BACKGROUND " + ibg.ToString() + "</description>");
                    rawXMLBg.AppendLine("  <id>0</id>");
                    rawXMLBg.AppendLine("  <type>multiimage</type>");
                    rawXMLBg.AppendLine("  <posX>0</posX>");
                    rawXMLBg.AppendLine("  <posY>0</posY>");
                    rawXMLBg.AppendLine("  <width>1280</width>");
                    rawXMLBg.AppendLine("  <height>720</height>");
                    rawXMLBg.AppendLine("  <imagepath>" + value + "</imagepath>");
                    rawXMLBg.AppendLine("  <timeperimage>60000</timeperimage>");
                    rawXMLBg.AppendLine("  <fadetime>1000</fadetime>");
                    rawXMLBg.AppendLine("  <loop>yes</loop>");
                    rawXMLBg.AppendLine("  <randomize>True</randomize>");
                    rawXMLBg.AppendLine("  <visible>[" + getBgVisibilityTag_Horizontal(value, layout) + "]</visible>");
                    rawXMLBg.AppendLine("  <animation effect=\"fade\" time=\"850\">VisibleChange</animation>");
                    rawXMLBg.AppendLine("</control>");
                    rawXMLBg.AppendLine(" ");
                }
                // Incremented for every distinct path, including weather paths, so the description
                // numbers run without gaps.
                ibg++;
            }

            //fix movingpictures movie start/finish which change between 4/5 controls....(Control.HasFocus(701-721))
            rawXMLBg = rawXMLBg.Replace("Control.HasFocus(" + (idMovingPictures1 + 700).ToString() + ")", "[Control.HasFocus(" + (idMovingPictures1 + 700).ToString() + ")|Control.HasFocus(91919991)|Control.HasFocus(91919992)|Control.HasFocus(91919993)]");
            //fix tv series start/finish which change between 2/3 controls....(Control.HasFocus(701-721))
            rawXMLBg = rawXMLBg.Replace("Control.HasFocus(" + (idTVSeries + 700).ToString() + ")", "[Control.HasFocus(" + (idTVSeries + 700).ToString() + ")|Control.HasFocus(91919994)|Control.HasFocus(91919995)]");
            //fix music playlists which change...(Control.HasFocus(701-721))
            rawXMLBg = rawXMLBg.Replace("Control.HasFocus(" + (idMusic1 + 700).ToString() + ")", "[Control.HasFocus(" + (idMusic1 + 700).ToString() + ")|Control.HasFocus(91919997)|Control.HasFocus(91919998)|Control.HasFocus(91919999)]");

        }
        /// <summary>
        /// Maps a Random fanart key to its property: backdrop1 when firstValue is true, backdrop2
        /// otherwise. Matching is exact and case-sensitive, so a key not in the list, such as the
        /// bare "Random Music", leaves retVal empty.
        /// </summary>
        private string getFanartTag(string key, bool firstValue) {
            // Stays empty unless one of the exact keys below matches.
            string retVal = "";
            //Random Games - User Defined
            //Random Movies - User Defined
            //Random Movies - Scraper
            //Random MovingPictures
            //Random Music - User Defined
            //Random Music - Scraper
            //Random Pictures - User Defined
            //Random Plugins - User Defined
            //Random TV - User Defined
            //Random TVSeries

            //#fanarthandler.games.userdef.backdrop1.any 
            //#fanarthandler.games.userdef.backdrop2.any 
            //#fanarthandler.movie.userdef.backdrop1.any 
            //#fanarthandler.movie.userdef.backdrop2.any 
            //#fanarthandler.movie.scraper.backdrop1.any 
            //#fanarthandler.movie.scraper.backdrop2.any 
            //#fanarthandler.movingpicture.backdrop1.any 
            //#fanarthandler.movingpicture.backdrop2.any 
            //#fanarthandler.music.userdef.backdrop1.any 
            //#fanarthandler.music.userdef.backdrop2.any 
            //#fanarthandler.music.scraper.backdrop1.any 
            //#fanarthandler.music.scraper.backdrop2.any 
            //#fanarthandler.picture.userdef.backdrop1.any 
            //#fanarthandler.picture.userdef.backdrop2.any 
            //#fanarthandler.plugins.userdef.backdrop1.any 
            //#fanarthandler.plugins.userdef.backdrop2.any 
            //#fanarthandler.tv.userdef.backdrop1.any 
            //#fanarthandler.tv.userdef.backdrop2.any 
            //#fanarthandler.tvseries.backdrop1.any 
            //#fanarthandler.tvseries.backdrop2.any

            if (key.Equals("Random Games - User Defined") && firstValue)
                retVal = "#fanarthandler.games.userdef.backdrop1.any";
            else if (key.Equals("Random Games - User Defined") && !firstValue)
                retVal = "#fanarthandler.games.userdef.backdrop2.any";

            // The blocks are separate ifs rather than one else-if chain. The keys are distinct, so
            // at most one block sets retVal.
            if (key.Equals("Random Movies - User Defined") && firstValue)
                retVal = "#fanarthandler.movie.userdef.backdrop1.any";
            else if (key.Equals("Random Movies - User Defined") && !firstValue)
                retVal = "#fanarthandler.movie.userdef.backdrop2.any";

            if (key.Equals("Random Movies - Scraper") && firstValue)
                retVal = "#fanarthandler.movie.scraper.backdrop1.any";
            else if (key.Equals("Random Movies - Scraper") && !firstValue)
                retVal = "#fanarthandler.movie.scraper.backdrop2.any";

            if (key.Equals("Random MovingPictures") && firstValue)
                retVal = "#fanarthandler.movingpicture.backdrop1.any";
            else if (key.Equals("Random MovingPictures") && !firstValue)
                retVal = "#fanarthandler.movingpicture.backdrop2.any";

            if (key.Equals("Random Music - User Defined") && firstValue)
                retVal = "#fanarthandler.music.userdef.backdrop1.any";
            else if (key.Equals("Random Music - User Defined") && !firstValue)
                retVal = "#fanarthandler.music.userdef.backdrop2.any";

            if (key.Equals("Random Music - Scraper") && firstValue)
                retVal = "#fanarthandler.music.scraper.backdrop1.any";
            else if (key.Equals("Random Music - Scraper") && !firstValue)
                retVal = "#fanarthandler.music.scraper.backdrop2.any";

            if (key.Equals("Random Pictures - User Defined") && firstValue)
                retVal = "#fanarthandler.picture.userdef.backdrop1.any";
            else if (key.Equals("Random Pictures - User Defined") && !firstValue)
                retVal = "#fanarthandler.picture.userdef.backdrop2.any";

            if (key.Equals("Random Plugins - User Defined") && firstValue)
                retVal = "#fanarthandler.plugins.userdef.backdrop1.any";
            else if (key.Equals("Random Plugins - User Defined") && !firstValue)
                retVal = "#fanarthandler.plugins.userdef.backdrop2.any";

            if (key.Equals("Random TV - User Defined") && firstValue)
                retVal = "#fanarthandler.tv.userdef.backdrop1.any";
            else if (key.Equals("Random TV - User Defined") && !firstValue)
                retVal = "#fanarthandler.tv.userdef.backdrop2.any";

            if (key.Equals("Random TVSeries") && firstValue)
                retVal = "#fanarthandler.tvseries.backdrop1.any";
            else if (key.Equals("Random TVSeries") && !firstValue)
                retVal = "#fanarthandler.tvseries.backdrop2.any";



            // For example, getFanartTag("Random TVSeries", false) returns
            // "#fanarthandler.tvseries.backdrop2.any".
            return retVal;
        }
        /// <summary>
        /// Builds the visibility condition for one background path by OR-ing a HasFocus test for
        /// every bgItem whose imagePath equals module exactly. For example, two matching bgItems
        /// with ids "5" and "9" give "Control.HasFocus(5)|Control.HasFocus(9)". Weather paths also
        /// add one fixed control id.
        /// </summary>
        private string getBgVisibilityTag_Horizontal(string module, string layout) {
            string retVal = "";

            foreach (bgItem item in this.bgItems) {
                if (module.Equals(item.imagePath)) {
                    // The first match gets no leading "|", so the result never starts with a
                    // separator.
                    if (retVal.Length == 0) {
                        retVal  = retVal + "Control.HasFocus(" + item.id + ")";
                    } else {
                        retVal = retVal + "|Control.HasFocus(" + item.id + ")";
                    }
                }
            }
            // Case-insensitive, like the weather test in makeMultiImagePart2_Horizontal, so both
            // decide weather paths the same way.
            if (module.ToLower().IndexOf("weatherbg") >= 0) {
                if (retVal.Length > 0) {
                    retVal = retVal + "|Control.HasFocus(73071091)";
                } else {
                    retVal = retVal + "Control.HasFocus(73071091)";
                }
            }
            // With no matches the result is "no" rather than empty, so callers never emit empty
            // brackets in <visible>.
            if (retVal.Length == 0) { retVal = "no"; }
            return retVal;
        }

        /// <summary>
        /// Generates the complete skin. It assigns ids, then writes eight files into the CLR folder
        /// under the skin directory, each by building text in rawXML, writing it, and resetting
        /// rawXML before the next file. The success message is reached only if every write
        /// completes, because any exception ends the handler.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            // With fewer than four items nothing is reset or written.
            if (this.menuItems.Count < 4) {
                MessageBox.Show("Aborting, you must have at least four menu items!");
                return;
            }

            // All three builders and bgItems start empty for this run, so nothing from an earlier
            // generate carries over.
            this.rawXML = new StringBuilder();
            this.rawXMLBg = new StringBuilder();
            this.bgItems = new List<bgItem>();
            //generate id for each hyperlink
            int i = 0;
            foreach (menuItem item in this.menuItems) {
                item.id = (61000 + i).ToString();
                if (item.hyperlink.Equals("2")) {
                    this.idPictures = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("501")) {
                    this.idMusic1 = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("504")) {
                    this.idMusic2 = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("510")) {
                    this.idMusic3 = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("500")) {
                    this.idMusic4 = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("96742")) {
                    this.idMovingPictures1 = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("3001")) {
                    this.idMovingPictures2 = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("9811")) {
                    this.idTVSeries = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("2600")) {
                    // idWeather is kept as a string, unlike the other id fields, which are parsed
                    // to int.
                    this.idWeather = item.id;
                } else if (item.hyperlink.Equals("1")) {
                    this.idTV1 = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("600")) {
                    this.idTV2 = Int32.Parse(item.id);
                } else if (item.hyperlink.Equals("603")) {
                    this.idTV3 = Int32.Parse(item.id);
                } 
                i++;
            }

            // Config.GetFolder comes from MediaPortal.Configuration. A missing CLR folder makes
            // the StreamWriter constructor throw before any file is written.
            string folderMp = Config.GetFolder(Config.Dir.Skin) + "\\CLR";

            string path = folderMp + "\\basichome.menu.xml";
            // StreamWriter(path) creates or truncates the file before its content is built. If
            // writeBasichomeMenu throws, the finally block still disposes the writer and leaves
            // the file empty.
            System.IO.StreamWriter sW = new System.IO.StreamWriter(path);
            try { writeBasichomeMenu(0, false); sW.Write(rawXML.ToString()); }
            finally { if (sW != null) { sW.Dispose(); } }
            // The writers append to rawXML, so it must be cleared before the next file, or that
            // file would also contain this one.
            rawXML = new StringBuilder();

            path = folderMp + "\\basichome.menu2.xml";
            sW = new System.IO.StreamWriter(path);
            // Same as the first menu file, but with 457 as the first argument. The four menu files
            // differ only in the two arguments passed to writeBasichomeMenu.
            try { writeBasichomeMenu(457, false); sW.Write(rawXML.ToString()); }
            finally { if (sW != null) { sW.Dispose(); } }
            rawXML = new StringBuilder();

            path = folderMp + "\\basichome.menu3.xml";
            sW = new System.IO.StreamWriter(path);
            try { writeBasichomeMenu(0, true); sW.Write(rawXML.ToString()); }
            finally { if (sW != null) { sW.Dispose(); } }
            rawXML = new StringBuilder();

            path = folderMp + "\\basichome.menu4.xml";
            sW = new System.IO.StreamWriter(path);
            try { writeBasichomeMenu(616, true); sW.Write(rawXML.ToString()); }
            finally { if (sW != null) { sW.Dispose(); } }
            rawXML = new StringBuilder();

            path = folderMp + "\\common.basichome.latest.xml";
            sW = new System.IO.StreamWriter(path);
            // writeLatest fills rawXML for the latest-items file that the home screen includes.
            try { writeLatest(); sW.Write(rawXML.ToString()); }
            finally { if (sW != null) { sW.Dispose(); } }
            rawXML = new StringBuilder();

            path = folderMp + "\\BasicHome.xml";
            sW = new System.IO.StreamWriter(path);
            try {
                // Cleared here because getDefineTags appends to rawXMLDefineTags without resetting
                // it.
                rawXMLDefineTags = new StringBuilder();
                getDefineTags();//this will set globals as well
                writeBasichome();
                string temp = rawXML.ToString();
                // Both placeholders must appear in rawXML exactly as written. If one is missing,
                // Replace changes nothing and that content is silently left out of the file.
                // rawXMLBg holds whatever background controls were appended since it was reset at
                // the start of this handler.
                temp = temp.Replace("<!-- MULTIPART WILL COME HERE -->", rawXMLBg.ToString());
                temp = temp.Replace("<!-- RANDOM DEFINE TAGS WILL COME HERE -->", rawXMLDefineTags.ToString());
                sW.Write(temp);
            }
            finally { if (sW != null) { sW.Dispose(); } }
            rawXML = new StringBuilder();

            // myHome.xml is written from writeHome's output in the same create, write and dispose
            // pattern.
            path = folderMp + "\\myHome.xml";  sW = new System.IO.StreamWriter(path);
            try { writeHome(); sW.Write(rawXML.ToString()); }
            finally { if (sW != null) { sW.Dispose(); } }
            rawXML = new StringBuilder();

            // Last file. rawXML is not cleared afterwards, which is harmless because the next
            // generate resets it at the top.
            path = folderMp + "\\myHomePlugIns.xml";
            sW = new System.IO.StreamWriter(path);
            try { writePlugins(); sW.Write(rawXML.ToString()); }
            finally { if (sW != null) { sW.Dispose(); } }

            MessageBox.Show("New Basichome Generated!");
        }
        /// <summary>
        /// Switches a define tag to "Yes" when an item's imagePath starts with a Random key. These
        /// are prefix tests, unlike the exact matches in getFanartTag, so "Random TVSeries"
        /// followed by any extra text still matches. Several items with the same key simply set the
        /// same tag again.
        /// </summary>
        private void handleDefineTags(menuItem item, Hashtable ht) {
            if (item.imagePath.StartsWith("Random Games - User Defined")) { 
                addToDefineTagsHash(ht, "#useRandomGamesUserFanart:", "Yes"); }
            if (item.imagePath.StartsWith("Random Movies - User Defined")) { 
                addToDefineTagsHash(ht, "#useRandomMoviesUserFanart:", "Yes"); }                
            if (item.imagePath.StartsWith("Random Movies - Scraper")) { 
                addToDefineTagsHash(ht, "#useRandomMoviesScraperFanart:", "Yes"); }                
            if (item.imagePath.StartsWith("Random MovingPictures")) { 
                addToDefineTagsHash(ht, "#useRandomMovingPicturesFanart:", "Yes"); }                
            if (item.imagePath.StartsWith("Random Music - User Defined")) { 
                addToDefineTagsHash(ht, "#useRandomMusicUserFanart:", "Yes"); }                
            if (item.imagePath.StartsWith("Random Music - Scraper")) { 
                addToDefineTagsHash(ht, "#useRandomMusicScraperFanart:", "Yes"); }                
            if (item.imagePath.StartsWith("Random Pictures - User Defined")) { 
                addToDefineTagsHash(ht, "#useRandomPicturesUserFanart:", "Yes"); }                
            if (item.imagePath.StartsWith("Random Plugins - User Defined")) { 
                addToDefineTagsHash(ht, "#useRandomPluginsUserFanart:", "Yes"); }                
            if (item.imagePath.StartsWith("Random TV - User Defined")) { 
                addToDefineTagsHash(ht, "#useRandomTVUserFanart:", "Yes"); }                
            if (item.imagePath.StartsWith("Random TVSeries")) { 
                addToDefineTagsHash(ht, "#useRandomTVSeriesFanart:", "Yes"); 
            }
        }
        /// <summary>
        /// Inserts or overwrites the value for property, so the last call for a key decides its
        /// value and each key appears once.
        /// </summary>
        private void addToDefineTagsHash(Hashtable ht,string property,string value) {
            if (ht.Contains(property)) {
                ht[property]=value;
            } else {
                ht.Add(property,value);
            }
        }
        /// <summary>
        /// Seeds all ten tags with "No", lets the menu items turn some to "Yes", then writes one
        /// &lt;define&gt; line per key. The key already ends in a colon, so the output is, for
        /// example, "&lt;define&gt;#useRandomTVSeriesFanart:Yes&lt;/define&gt;". Line order follows
        /// Hashtable enumeration, which is unspecified.
        /// </summary>
        private void getDefineTags() {
            //use hasthable to only get that tag once...
            Hashtable ht = new Hashtable();
            //populate with the initial set of TAGS
            addToDefineTagsHash(ht,"#useRandomGamesUserFanart:", "No");
            addToDefineTagsHash(ht,"#useRandomMoviesUserFanart:", "No");
            addToDefineTagsHash(ht,"#useRandomMoviesScraperFanart:", "No");
            addToDefineTagsHash(ht,"#useRandomMovingPicturesFanart:", "No");
            addToDefineTagsHash(ht,"#useRandomMusicUserFanart:", "No");
            addToDefineTagsHash(ht,"#useRandomMusicScraperFanart:", "No");
            addToDefineTagsHash(ht,"#useRandomPicturesUserFanart:", "No");
            addToDefineTagsHash(ht,"#useRandomPluginsUserFanart:", "No");
            addToDefineTagsHash(ht,"#useRandomTVUserFanart:", "No");
            addToDefineTagsHash(ht,"#useRandomTVSeriesFanart:", "No");

            //these will override the initial set of TAGS
            foreach (menuItem item in this.menuItems) {
                // Runs after the seeding, so a "Yes" always replaces the default "No" and never
                // the reverse.
                handleDefineTags(item, ht);
            }
            foreach (DictionaryEntry entry in ht) {
                rawXMLDefineTags.AppendLine("<define>" + entry.Key.ToString() + entry.Value.ToString() + "</define>");
            }
        }

        /// <summary>
        /// Clears the menu, every generated builder and every recorded id, then reloads the menu
        /// through LoadBasichomeXML. The available-items list is left as it is.
        /// </summary>
        private void button4_Click(object sender, EventArgs e) {
            //reset globals....
            this.rawXML = new StringBuilder();
            this.menuItems = new List<menuItem>();
            this.rawXMLDefineTags = new StringBuilder();
            this.rawXMLBg = new StringBuilder();
            this.bgItems = new List<bgItem>();
            this.idPictures = 0;
            this.idMusic1 = 0;
            this.idMusic2 = 0;
            this.idMusic3 = 0;
            this.idMusic4 = 0;
            this.idMovingPictures1 = 0;
            this.idMovingPictures2 = 0;
            this.idTVSeries = 0;
            this.idTV1 = 0;
            this.idTV2 = 0;
            this.idTV3 = 0;
            this.idWeather = string.Empty;            
            // 999 is the "nothing selected for update" marker that add_button_Click checks.
            this.updateIndex = 999;
            
            // Cleared together with the fresh menuItems list, so the reload fills both from the
            // same empty starting point and they stay aligned.
            this.used_list.Items.Clear();
            LoadBasichomeXML();
        }

        private void label3_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Choosing an available item copies its fields into the editor and leaves update mode, so
        /// the next add appends a new item. Deselecting used_list raises its own handler, which
        /// ignores index -1.
        /// </summary>
        private void avail_list_SelectedIndexChanged(object sender, EventArgs e) {
            updateIndex = 999;
            this.used_list.SelectedIndex = -1;

            if (this.avail_list.SelectedIndex >= 0) {
                // Null fields become empty text, so the text boxes never receive null.
                this.new_windowid.Text = this.AvailmenuItems[this.avail_list.SelectedIndex].hyperlink == null ? "" : this.AvailmenuItems[this.avail_list.SelectedIndex].hyperlink; 
                this.new_name.Text = this.AvailmenuItems[this.avail_list.SelectedIndex].name == null ? "" : this.AvailmenuItems[this.avail_list.SelectedIndex].name; 
                this.new_imagepath.Text = this.AvailmenuItems[this.avail_list.SelectedIndex].imagePath == null ? "" : this.AvailmenuItems[this.avail_list.SelectedIndex].imagePath; 
                this.new_caption1.Text = this.AvailmenuItems[this.avail_list.SelectedIndex].caption1 == null ? "" : this.AvailmenuItems[this.avail_list.SelectedIndex].caption1; 
                this.new_caption2.Text = this.AvailmenuItems[this.avail_list.SelectedIndex].caption2 == null ? "" : this.AvailmenuItems[this.avail_list.SelectedIndex].caption2; 
                this.used_list.SelectedIndex = -1;            
            }
        }

        /// <summary>
        /// The counterpart of avail_list_SelectedIndexChanged for the menu list: fills the fields
        /// from the selected menu item and marks it for update by add_button. menuItems must
        /// match used_list index for index.
        /// </summary>
        private void used_list_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.used_list.SelectedIndex >= 0) {
                // Remembered so that add_button_Click replaces this item instead of appending.
                updateIndex = this.used_list.SelectedIndex;
                menuItem item = this.menuItems[updateIndex];
                this.new_windowid.Text = item.hyperlink == null ? "" : item.hyperlink;
                this.new_name.Text = item.name == null ? "" : item.name;
                this.new_imagepath.Text = item.imagePath == null ? "" : item.imagePath;
                this.new_caption1.Text = item.caption1 == null ? "" : item.caption1;
                this.new_caption2.Text = item.caption2 == null ? "" : item.caption2;
            }
        }

        /// <summary>
        /// Makes a menu item from the fields and appends it, or, with updateIndex not 999,
        /// replaces the item at updateIndex. A Fanart Plugin background is comboBox16's choice.
        /// </summary>
        private void add_button_Click(object sender, EventArgs e) {
            // ValidateAllFields also guarantees that comboBox5 has a selection, so the Equals call
            // on SelectedItem below cannot hit null.
            if (!ValidateAllFields()) {
                MessageBox.Show("Please enter a name and choose a background type!");
                return;
            }
            menuItem item = new menuItem();
            item.hyperlink = this.new_windowid.Text;
            item.name = this.new_name.Text;
            // For fanart backgrounds the stored path is the Random key text, for example "Random
            // TVSeries". That text is what getFanartTag and handleDefineTags later match on.
            if (this.comboBox5.SelectedItem.Equals("Fanart Plugin")) {
                item.imagePath = this.comboBox16.Text;
            } else {
                item.imagePath = this.new_imagepath.Text;
            }
            item.caption1 = this.new_caption1.Text;
            item.caption2 = this.new_caption2.Text;
            // After a replace, updateIndex stays set, so further adds keep overwriting the same
            // slot until the selection changes or an item is removed.
            if (updateIndex == 999) {
                this.menuItems.Add(item);
                this.used_list.Items.Add(item.name);
            } else {
                this.menuItems[updateIndex] = item;
                this.used_list.Items[updateIndex] = item.name;
            }
        }

        private void remove_button_Click(object sender, EventArgs e) {
            int index = this.used_list.SelectedIndex;
            // Removing at the same index from both lists keeps them aligned. Nothing happens when
            // no row is selected.
            if (index >= 0) {
                this.menuItems.RemoveAt(index);
                this.used_list.Items.RemoveAt(index);
                // Nothing is selected now, so the next add appends.
                updateIndex = 999;
            }
        }

        private void up_button_Click(object sender, EventArgs e) {
            // Moves the selected item one place toward the start of the list.
            moveMenuItem(-1);
        }

        private void down_button_Click(object sender, EventArgs e) {
            // Moves the selected item one place toward the end of the list.
            moveMenuItem(1);
        }

        /// <summary>
        /// Swaps the selected menu item with its neighbour offset places away, in both lists, and
        /// keeps it selected. With nothing selected, or past either end, nothing changes.
        /// </summary>
        private void moveMenuItem(int offset) {
            int index = this.used_list.SelectedIndex;
            // For example, index 2 with offset -1 gives target 1. Index 0 with offset -1 gives -1
            // and returns without change.
            int target = index + offset;
            if (index < 0 || target < 0 || target >= this.menuItems.Count) { return; }
            menuItem item = this.menuItems[index];
            this.menuItems[index] = this.menuItems[target];
            this.menuItems[target] = item;
            // Both display rows are rewritten from the swapped items. Selecting target then raises
            // used_list_SelectedIndexChanged, which sets updateIndex to target and reloads the
            // editor fields.
            this.used_list.Items[index] = this.menuItems[index].name;
            this.used_list.Items[target] = item.name;
            this.used_list.SelectedIndex = target;
        }

        private void button6_Click(object sender, EventArgs e) {
            DoSave();
        }
        
        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e) {
                // Shows the path text box and browse button for folders and files, or the fanart
                // key combo box for "Fanart Plugin". The label text changes to match the input
                // shown.
                if (this.comboBox5.SelectedItem.Equals("Multiple Images")) {
                    label14.Text = "Backdrop Path:";
                    this.new_imagepath.Visible = true;
                    this.comboBox16.Visible = false;
                    this.button5.Visible = true;
                } else if (this.comboBox5.SelectedItem.Equals("Fanart Plugin")) {
                    label14.Text = "Backdrop Id:";
                    this.new_imagepath.Visible = false;
                    this.comboBox16.Visible = true;
                    this.button5.Visible = false;
                } else {
                    label14.Text = "Backdrop Name:";
                    this.new_imagepath.Visible = true;
                    this.comboBox16.Visible = false;
                    this.button5.Visible = true;
                }
        }

        private void button5_Click(object sender, EventArgs e) {
            // Multiple Images gets a folder picker, because that path is later emitted as a
            // multiimage folder. Cancel keeps the current text.
            if (this.comboBox5.SelectedItem.Equals("Multiple Images")) {
                FolderBrowserDialog dlg = new FolderBrowserDialog();

                dlg.Description = "Select Thumbnail Picture";
                dlg.SelectedPath = this.new_imagepath.Text;
                if (dlg.ShowDialog() == DialogResult.Cancel) { return; }
                this.new_imagepath.Text = dlg.SelectedPath;
            } else if (this.comboBox5.SelectedItem.Equals("Fanart Plugin")) {
                // Only switches which input is visible; no dialog opens for fanart keys.
                this.new_imagepath.Visible = false;
                this.comboBox16.Visible = true;
            } else {
                OpenFileDialog dlg = new OpenFileDialog();
                // Any other type gets a JPG/PNG file picker that starts in a fixed media folder
                // under the skin directory and is preselected with the current text.
                dlg.InitialDirectory = MediaPortal.Configuration.Config.GetFolder(Config.Dir.Skin) + "\\XFactor\\Media";
                dlg.Title = "Select Thumbnail Picture";
                dlg.FileName = this.new_imagepath.Text;
                dlg.Filter = "JPG Images|*.jpg|PNG Images|*.png";
                if (dlg.ShowDialog() == DialogResult.Cancel) { return; }
                this.new_imagepath.Text = dlg.FileName;
            }
        }
        /// <summary>
        /// Returns the text after the last backslash, after first turning "//" into a backslash.
        /// For example, "Animations//weatherbg//x.jpg" gives "x.jpg". A single "/" is not
        /// converted, so "a/b.jpg" comes back whole.
        /// </summary>
        private string getFilenameOnly(string s) {
            s = s.Replace("//", "\\");//in case
            //find last portion of image path no matter how deep the directory structure, want only name
            if (s.IndexOf("\\") >= 0) { s = s.Substring(s.LastIndexOf("\\") + 1); }
            return s;
        }
        /// <summary>
        /// True only when a name is entered and comboBox5 has a selection whose text is not empty.
        /// The window id and captions may be blank.
        /// </summary>
        private bool ValidateAllFields() {
            if (this.new_name.Text != "" &&
                this.comboBox5.SelectedItem != null && this.comboBox5.SelectedItem.ToString().Length > 0) {
                    return true;
                }
            return false;
        }
    }
}
