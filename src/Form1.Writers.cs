/*
 * Builds MediaPortal skin windows as XML text, each method appending one whole document, from XML
 * declaration to closing window tag, to the shared rawXML builder. writePlugins and writeHome
 * write the same fixed layout around a vertical menu with id 50. writeBasichome,
 * writeBasichomeMenu and writeLatest write a basic home window and the menu and latest-media files
 * it imports. The documents are tied together by control ids: a menu item's button id is its item
 * id plus 700, and that same sum is used for the bgItems backgrounds, the latest groups' onup
 * targets and their visibility conditions. No method here empties rawXML, so a caller that wants
 * one file per call has to take or clear the builder between calls.
 */
using System;
using System.Windows.Forms;

using System.Xml.XPath;
using MediaPortal.Configuration;

namespace CLRMenuEditor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Appends the plugins window, id 34, to rawXML. It writes a full-screen background, a
        /// hidden dummy button, the vertical menu, the optional RSS controls, the menu import, the
        /// logo and a two-layer header, then the shared overlay and clock imports. Its RSS block is
        /// written inline with the same content as writeRssFeed, so changing the RSS layout means
        /// editing both places to keep this window and the others alike.
        /// </summary>
        private void writePlugins()
        {
            //GENERATE PLUGINS
            rawXML.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
            rawXML.AppendLine("<window>");
            rawXML.AppendLine("<id>34</id>");
            // Names the menu control written below (id 50), so focus starts on the menu when the
            // window opens.
            rawXML.AppendLine("<defaultcontrol>50</defaultcontrol>");
            rawXML.AppendLine("<allowoverlay>no</allowoverlay>");
            rawXML.AppendLine("<disabletopbar>yes</disabletopbar>");


            // Every control below goes inside this element until the matching closing tag near the
            // end of the method.
            rawXML.AppendLine("<controls>");
            rawXML.AppendLine(" ");

            //BACKGROUND
            rawXML.AppendLine("<control>");
            // Covers the whole 1280 by 720 area that every posX and posY in this window is placed
            // in.
            rawXML.AppendLine("  <description>BACKGROUND 0</description>");
            rawXML.AppendLine("  <id>0</id>");
            rawXML.AppendLine("  <type>image</type>");
            rawXML.AppendLine("  <posX>0</posX>");
            rawXML.AppendLine("  <posY>0</posY>");
            rawXML.AppendLine("  <width>1280</width>");
            rawXML.AppendLine("  <height>720</height>");
            rawXML.AppendLine("  <shouldCache>true</shouldCache>");
            // an additional background image is needed for this window 
            rawXML.AppendLine("  <texture>overlay.default.logo.list.png</texture>");
            rawXML.AppendLine("</control>");
            rawXML.AppendLine("");

            //Dummy basichome button to remove bottombar
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <description>Dummy Basichome Button</description>");
            rawXML.AppendLine("  <type>button</type>");
            // All four directions lead to 50, so if this button ever gets focus, any arrow key
            // returns it to the menu.
            rawXML.AppendLine("  <id>12398755</id>");
            rawXML.AppendLine("  <posX>0</posX>");
            rawXML.AppendLine("  <posY>0</posY>");
            // One pixel wide, with "-" for both textures and the label, so the button shows
            // nothing on screen.
            rawXML.AppendLine("  <width>1</width>");
            // texture for focus
            rawXML.AppendLine("  <textureFocus>-</textureFocus>");
            // texture for no focus
            rawXML.AppendLine("  <textureNoFocus>-</textureNoFocus>");
            rawXML.AppendLine("  <label>-</label>");
            rawXML.AppendLine("  <font>font12</font>");
            rawXML.AppendLine("  <onleft>50</onleft>");
            rawXML.AppendLine("  <onright>50</onright>");
            rawXML.AppendLine("  <onup>50</onup>");
            rawXML.AppendLine("  <ondown>50</ondown>");
            rawXML.AppendLine("</control>");
            rawXML.AppendLine("");

            //MENU
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <description>Menu</description>");
            rawXML.AppendLine("  <type>menu</type>");
            // Same id as defaultcontrol above and as every direction of the dummy button.
            rawXML.AppendLine("  <id>50</id>");
            rawXML.AppendLine("  <posY>113</posY>");
            rawXML.AppendLine("  <posX>866</posX>");
            // Eleven 30-pixel items with ten 2-pixel gaps take 11 * 30 + 10 * 2 = 350 pixels,
            // which is less than this height of 375.
            rawXML.AppendLine("  <height>375</height>");
            rawXML.AppendLine("  <width>390</width>");
            // color for the menu items
            rawXML.AppendLine("  <textcolor>ffffffff</textcolor>");
            // color for the not focused menu items
            rawXML.AppendLine("  <textColorNoFocus>ffc9c9c9</textColorNoFocus>");
            // color used for dimming 
            rawXML.AppendLine("  <dimColor>0x99ffffff</dimColor>");
            // horizontal offset of the labels
            rawXML.AppendLine("  <buttonTextXOff>0</buttonTextXOff>");
            // vertical offset of the labels
            rawXML.AppendLine("  <buttonTextYOff>0</buttonTextYOff>");
            // offset between button boundaries and texture images
            rawXML.AppendLine("  <buttonOffset>0</buttonOffset>");
            // default font of the menu item labels
            rawXML.AppendLine("  <buttonFont>font16</buttonFont>");
            // height of the menu items
            rawXML.AppendLine("  <buttonHeight>30</buttonHeight>");
            // space between the menu items
            rawXML.AppendLine("  <spaceBetweenButtons>2</spaceBetweenButtons>");
            // number of menu items
            rawXML.AppendLine("  <numberOfButtons>11</numberOfButtons>");
            // texture for a menu item with focus
            rawXML.AppendLine("  <textureButtonFocus>-</textureButtonFocus>");
            // texture for a menu item without focus
            rawXML.AppendLine("  <textureButtonNoFocus>-</textureButtonNoFocus>");
            rawXML.AppendLine("  <hoverX>0</hoverX>");
            rawXML.AppendLine("  <hoverY>0</hoverY>");
            // The hover image area starts at 0,0 and spans the full 1280 by 720 screen, like the
            // background.
            rawXML.AppendLine("  <hoverWidth>1280</hoverWidth>");
            rawXML.AppendLine("  <hoverHeight>720</hoverHeight>");
            rawXML.AppendLine("  <hoverKeepAspectratio>yes</hoverKeepAspectratio>");
            rawXML.AppendLine("  <scrollTime>120</scrollTime>");
            rawXML.AppendLine("  <scrollTimeMin>50</scrollTimeMin>");
            rawXML.AppendLine("  <textureBackground>-</textureBackground>");
            // Left and right send focus to control 61700, a button id that exists only if the
            // imported basichome menu holds an item whose id plus 700 gives that number.
            rawXML.AppendLine("  <onleft>61700</onleft>");
            rawXML.AppendLine("  <onright>61700</onright>");
            // use different font  
            rawXML.AppendLine("  <font>font16</font>	");
           
            // These three lines make up a single XML comment: it opens here and closes at the end
            // of the third line, so no shadow settings reach the menu. Removing only one of the
            // markers would leave malformed XML.
            rawXML.AppendLine("  <!--<shadowAngle>45</shadowAngle>");
            rawXML.AppendLine("  <shadowDistance>1</shadowDistance>");
            rawXML.AppendLine("  <shadowColor>FF000000</shadowColor>-->");
            
             
            // Fades the menu from 0 to 100 over 350 when the window opens, and back from 100 to 0
            // over the same time when it closes.
            rawXML.AppendLine("  <animation effect=\"fade\" start=\"0\" end=\"100\" time=\"350\">WindowOpen</animation>");
            rawXML.AppendLine("  <animation effect=\"fade\" start=\"100\" end=\"0\" time=\"350\">WindowClose</animation>");

            rawXML.AppendLine("</control>");
            rawXML.AppendLine("");

            //USE RSSFEED
            if (rssFeedEnabled.Equals("True"))
            {
                //RSS OVERLAY
                rawXML.AppendLine("<control>");
                // A strip image along the bottom of the screen that sits behind the ticker text
                // written next.
                rawXML.AppendLine("  <description>RSS Overlay</description>");
                rawXML.AppendLine("  <type>image</type>");
                rawXML.AppendLine("  <id>0</id>");
                rawXML.AppendLine("  <posX>506</posX>");
                rawXML.AppendLine("  <posY>692</posY>");
                rawXML.AppendLine("  <width>775</width>");
                rawXML.AppendLine("  <height>29</height>");
                rawXML.AppendLine("  <shouldCache>true</shouldCache>");
                rawXML.AppendLine("  <texture>overlay.rss.png</texture>");
                rawXML.AppendLine("</control>");
                rawXML.AppendLine("");

                //RSS ITEMS
                rawXML.AppendLine("<control>");
                rawXML.AppendLine("  <description>RSS Items</description>");
                // A fadelabel that shows the #infoservice.feed.titles property, with " :: " placed
                // between the titles as they run.
                rawXML.AppendLine("  <type>fadelabel</type>");
                rawXML.AppendLine("  <id>0</id>");
                rawXML.AppendLine("  <width>790</width>");
                rawXML.AppendLine("  <height>50</height>");
                rawXML.AppendLine("  <posY>694</posY>");
                rawXML.AppendLine("  <posX>540</posX>	");
                rawXML.AppendLine("  <font>font14</font>");
                rawXML.AppendLine("  <textcolor>FFFFFFFF</textcolor>");
                rawXML.AppendLine("  <label>#infoservice.feed.titles</label>");
                rawXML.AppendLine("  <wrapString> :: </wrapString>");
                rawXML.AppendLine("</control>");
                rawXML.AppendLine(""); 
 
            }
            // Imports the menu row under the same file name that the basic home window imports;
            // its buttons are the targets of the menu's onleft and onright.
            rawXML.AppendLine("<import>basichome.menu.xml</import> ");

            //LOGO
            rawXML.AppendLine("");
            // Small logo image in the top left corner, 37 by 28 at position 4,7.
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <id>0</id>");
            rawXML.AppendLine("  <type>image</type>");
            rawXML.AppendLine("  <posX>4</posX>");
            rawXML.AppendLine("  <posY>7</posY>");
            rawXML.AppendLine("  <width>37</width>");
            rawXML.AppendLine("  <height>28</height>");
            rawXML.AppendLine("  <shouldCache>true</shouldCache>");
            rawXML.AppendLine("  <texture>MPLogo.png</texture>	  ");
            rawXML.AppendLine("</control>");
            rawXML.AppendLine("");

            //HEADER TEXT
            rawXML.AppendLine("<control>");
            // The header label is written twice. This dark copy (FF333333) sits at 46,2, and the
            // light copy (ffcccccc) after it sits at 45,1, one pixel up and to the left, so the
            // dark one shows as a drop shadow.
            rawXML.AppendLine("  <description>Window Header</description>");
            rawXML.AppendLine("  <type>label</type>");
            rawXML.AppendLine("  <id>0</id>");
            rawXML.AppendLine("  <posX>46</posX>");
            rawXML.AppendLine("  <posY>2</posY>	  ");
            rawXML.AppendLine("  <width>400</width>");
            rawXML.AppendLine("  <height>50</height>");
            rawXML.AppendLine("  <align>left</align>");
            rawXML.AppendLine("  <font>font22</font>");
            rawXML.AppendLine("  <textcolor>FF333333</textcolor>");
            // A skin translation property, so the header text comes from the language file when
            // the window is shown.
            rawXML.AppendLine("  <label>#SkinTranslation.Translations.Plugins.Label</label>");
            rawXML.AppendLine("</control>		");
            rawXML.AppendLine(" ");
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <description>Window Header</description>");
            rawXML.AppendLine("  <type>label</type>");
            rawXML.AppendLine("  <id>0</id>");
            rawXML.AppendLine("  <posX>45</posX>");
            rawXML.AppendLine("  <posY>1</posY>	  ");
            rawXML.AppendLine("  <width>400</width>");
            rawXML.AppendLine("  <height>50</height>");
            rawXML.AppendLine("  <align>left</align>");
            rawXML.AppendLine("  <font>font22</font>");
            rawXML.AppendLine("  <textcolor>ffcccccc</textcolor>");
            rawXML.AppendLine("  <label>#SkinTranslation.Translations.Plugins.Label</label>");
            rawXML.AppendLine("</control>		");
            rawXML.AppendLine(" ");
            // The shared overlay and clock imports come after the window's own controls.
            rawXML.AppendLine("<import>common.overlays.xml</import>	");
            rawXML.AppendLine("<import>common.time.xml</import>	");
            rawXML.AppendLine(" ");
            rawXML.AppendLine("</controls>");
            rawXML.AppendLine("</window>");

        }

        /// <summary>
        /// Appends the home window, id 0, to rawXML with the same layout as writePlugins. The
        /// header shows the Home translation instead, and the RSS controls come from writeRssFeed,
        /// called between the menu and the menu import, so they take the same position in the
        /// document as in the plugins window.
        /// </summary>
        private void writeHome()
        {
            //GENERATE HOME 
            rawXML.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
            rawXML.AppendLine("<window>");
            // Window id 0, where writePlugins uses 34 for the same layout.
            rawXML.AppendLine("<id>0</id>");
            rawXML.AppendLine("<defaultcontrol>50</defaultcontrol>");
            rawXML.AppendLine("<allowoverlay>no</allowoverlay>");
            rawXML.AppendLine("<disabletopbar>yes</disabletopbar>");


            rawXML.AppendLine("<controls>");
            rawXML.AppendLine(" ");

            //BACKGROUND
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <description>BACKGROUND 0</description>");
            rawXML.AppendLine("  <id>0</id>");
            rawXML.AppendLine("  <type>image</type>");
            rawXML.AppendLine("  <posX>0</posX>");
            rawXML.AppendLine("  <posY>0</posY>");
            rawXML.AppendLine("  <width>1280</width>");
            rawXML.AppendLine("  <height>720</height>");
            rawXML.AppendLine("  <shouldCache>true</shouldCache>");
            // an additional background image is needed for this window 
            rawXML.AppendLine("  <texture>overlay.default.logo.list.png</texture>");
            rawXML.AppendLine("</control>");
            rawXML.AppendLine("");

            //Dummy basichome button to remove bottombar
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <description>Dummy Basichome Button</description>");
            rawXML.AppendLine("  <type>button</type>");
            // Same hidden dummy button as in the plugins window; every direction leads back to the
            // menu, id 50.
            rawXML.AppendLine("  <id>12398755</id>");
            rawXML.AppendLine("  <posX>0</posX>");
            rawXML.AppendLine("  <posY>0</posY>");
            rawXML.AppendLine("  <width>1</width>");
            // texture for focus
            rawXML.AppendLine("  <textureFocus>-</textureFocus>");
            // texture for no focus
            rawXML.AppendLine("  <textureNoFocus>-</textureNoFocus>");
            rawXML.AppendLine("  <label>-</label>");
            rawXML.AppendLine("  <font>font12</font>");
            rawXML.AppendLine("  <onleft>50</onleft>");
            rawXML.AppendLine("  <onright>50</onright>");
            rawXML.AppendLine("  <onup>50</onup>");
            rawXML.AppendLine("  <ondown>50</ondown>");
            rawXML.AppendLine("</control>");
            rawXML.AppendLine("");

            //MENU
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <description>Menu</description>");
            rawXML.AppendLine("  <type>menu</type>");
            rawXML.AppendLine("  <id>50</id>");
            rawXML.AppendLine("  <posY>113</posY>");
            rawXML.AppendLine("  <posX>866</posX>");
            rawXML.AppendLine("  <height>375</height>");
            rawXML.AppendLine("  <width>390</width>");
            // color for the menu items
            rawXML.AppendLine("  <textcolor>ffffffff</textcolor>");
            // color for the not focused menu items
            rawXML.AppendLine("  <textColorNoFocus>ffc9c9c9</textColorNoFocus>");
            // color used for dimming 
            rawXML.AppendLine("  <dimColor>0x99ffffff</dimColor>");
            // horizontal offset of the labels
            rawXML.AppendLine("  <buttonTextXOff>0</buttonTextXOff>");
            // vertical offset of the labels
            rawXML.AppendLine("  <buttonTextYOff>0</buttonTextYOff>");
            // offset between button boundaries and texture images
            rawXML.AppendLine("  <buttonOffset>0</buttonOffset>");
            // default font of the menu item labels
            rawXML.AppendLine("  <buttonFont>font16</buttonFont>");
            // height of the menu items
            rawXML.AppendLine("  <buttonHeight>30</buttonHeight>");
            // space between the menu items
            rawXML.AppendLine("  <spaceBetweenButtons>2</spaceBetweenButtons>");
            // number of menu items
            rawXML.AppendLine("  <numberOfButtons>11</numberOfButtons>");
            // texture for a menu item with focus
            rawXML.AppendLine("  <textureButtonFocus>-</textureButtonFocus>");
            // texture for a menu item without focus
            rawXML.AppendLine("  <textureButtonNoFocus>-</textureButtonNoFocus>");
            rawXML.AppendLine("  <hoverX>0</hoverX>");
            rawXML.AppendLine("  <hoverY>0</hoverY>");
            rawXML.AppendLine("  <hoverWidth>1280</hoverWidth>");
            rawXML.AppendLine("  <hoverHeight>720</hoverHeight>");
            rawXML.AppendLine("  <hoverKeepAspectratio>yes</hoverKeepAspectratio>");
            rawXML.AppendLine("  <scrollTime>120</scrollTime>");
            rawXML.AppendLine("  <scrollTimeMin>50</scrollTimeMin>");
            rawXML.AppendLine("  <textureBackground>-</textureBackground>");
            // Leads to the same 61700 button as the plugins menu, so it depends on the same menu
            // import written further down.
            rawXML.AppendLine("  <onleft>61700</onleft>");
            rawXML.AppendLine("  <onright>61700</onright>");
            // use different font  
            rawXML.AppendLine("  <font>font16</font>	");
            
            // One XML comment spread over three lines, exactly as in writePlugins; the markers
            // must stay paired.
            rawXML.AppendLine("  <!--<shadowAngle>45</shadowAngle>");
            rawXML.AppendLine("  <shadowDistance>1</shadowDistance>");
            rawXML.AppendLine("  <shadowColor>FF000000</shadowColor>-->");

            rawXML.AppendLine("  <animation effect=\"fade\" start=\"0\" end=\"100\" time=\"350\">WindowOpen</animation>");
            rawXML.AppendLine("  <animation effect=\"fade\" start=\"100\" end=\"0\" time=\"350\">WindowClose</animation>");

           
            rawXML.AppendLine("</control>");
            rawXML.AppendLine("");

            // Writes nothing when rssFeedEnabled is not exactly "True". The comparison is case
            // sensitive, so "true" also leaves the feed out, and a null rssFeedEnabled throws
            // NullReferenceException before anything is appended.
            writeRssFeed();
            rawXML.AppendLine("<import>basichome.menu.xml</import> ");

            //LOGO
            rawXML.AppendLine("");
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <id>0</id>");
            rawXML.AppendLine("  <type>image</type>");
            rawXML.AppendLine("  <posX>4</posX>");
            rawXML.AppendLine("  <posY>7</posY>");
            rawXML.AppendLine("  <width>37</width>");
            rawXML.AppendLine("  <height>28</height>");
            rawXML.AppendLine("  <shouldCache>true</shouldCache>");
            rawXML.AppendLine("  <texture>MPLogo.png</texture>	  ");
            rawXML.AppendLine("</control>");
            rawXML.AppendLine("");

            //HEADER TEXT
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <description>Window Header</description>");
            rawXML.AppendLine("  <type>label</type>");
            rawXML.AppendLine("  <id>0</id>");
            rawXML.AppendLine("  <posX>46</posX>");
            rawXML.AppendLine("  <posY>2</posY>	  ");
            rawXML.AppendLine("  <width>400</width>");
            rawXML.AppendLine("  <height>50</height>");
            rawXML.AppendLine("  <align>left</align>");
            rawXML.AppendLine("  <font>font22</font>");
            rawXML.AppendLine("  <textcolor>FF333333</textcolor>");
            // Only this label and the one in the light copy below differ from the plugins header.
            rawXML.AppendLine("  <label>#SkinTranslation.Translations.Home.Label</label>");
            rawXML.AppendLine("</control>		");
            rawXML.AppendLine(" ");
            rawXML.AppendLine("<control>");
            rawXML.AppendLine("  <description>Window Header</description>");
            rawXML.AppendLine("  <type>label</type>");
            rawXML.AppendLine("  <id>0</id>");
            rawXML.AppendLine("  <posX>45</posX>");
            rawXML.AppendLine("  <posY>1</posY>	  ");
            rawXML.AppendLine("  <width>400</width>");
            rawXML.AppendLine("  <height>50</height>");
            rawXML.AppendLine("  <align>left</align>");
            rawXML.AppendLine("  <font>font22</font>");
            rawXML.AppendLine("  <textcolor>ffcccccc</textcolor>");
            rawXML.AppendLine("  <label>#SkinTranslation.Translations.Home.Label</label>");
            rawXML.AppendLine("</control>		");
            rawXML.AppendLine(" ");
            // Same closing imports as the plugins window.
            rawXML.AppendLine("<import>common.overlays.xml</import>	");
            rawXML.AppendLine("<import>common.time.xml</import>	");
            rawXML.AppendLine(" ");
            rawXML.AppendLine("</controls>");
            rawXML.AppendLine("</window>");

        }

        /// <summary>
        /// Appends the RSS overlay and feed controls to rawXML when rssFeedEnabled is "True". Used
        /// by writeHome and writeBasichome.
        /// </summary>
        private void writeRssFeed()
        {
            //USE RSSFEED
            if (rssFeedEnabled.Equals("True"))
            {
                //RSS OVERLAY
                rawXML.AppendLine("<control>");
                // Strip image at x 506, y 692, 775 by 29 pixels, behind the ticker text.
                rawXML.AppendLine("  <description>RSS Overlay</description>");
                rawXML.AppendLine("  <type>image</type>");
                rawXML.AppendLine("  <id>0</id>");
                rawXML.AppendLine("  <posX>506</posX>");
                rawXML.AppendLine("  <posY>692</posY>");
                rawXML.AppendLine("  <width>775</width>");
                rawXML.AppendLine("  <height>29</height>");
                rawXML.AppendLine("  <shouldCache>true</shouldCache>");
                rawXML.AppendLine("  <texture>overlay.rss.png</texture>");
                rawXML.AppendLine("</control>");
                rawXML.AppendLine("");

                //RSS ITEMS
                rawXML.AppendLine("<control>");
                // The ticker text begins 34 pixels to the right of the strip (540 against 506) and
                // 2 pixels lower (694 against 692), so it lies inside the strip.
                rawXML.AppendLine("  <description>RSS Items</description>");
                rawXML.AppendLine("  <type>fadelabel</type>");
                rawXML.AppendLine("  <id>0</id>");
                rawXML.AppendLine("  <width>790</width>");
                rawXML.AppendLine("  <height>50</height>");
                rawXML.AppendLine("  <posY>694</posY>");
                rawXML.AppendLine("  <posX>540</posX>	");
                rawXML.AppendLine("  <font>font14</font>");
                rawXML.AppendLine("  <textcolor>FFFFFFFF</textcolor>");
                // Feed titles come from the #infoservice.feed.titles property at runtime, joined
                // with " :: ".
                rawXML.AppendLine("  <label>#infoservice.feed.titles</label>");
                rawXML.AppendLine("  <wrapString> :: </wrapString>");
                rawXML.AppendLine("</control>");
                rawXML.AppendLine("");
            
            }
        }

        /// <summary>
        /// Appends a menu import file to rawXML: one button a menu item, in list order, in a row
        /// at posY. A button's id is its item's id plus 700, so the first is 61700, the target of
        /// the home menu's onleft and onright; left and right lead to its neighbours, round the
        /// ends. With showCaptions each item's two captions are written under the row, shown while
        /// its button has focus.
        /// </summary>
        private void writeBasichomeMenu(int posY, bool showCaptions)
        {
            //GENERATE BASICHOME MENU
            rawXML.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
            // Import files carry no window id or default control; they hold only a controls list
            // for the importing window.
            rawXML.AppendLine("<window>");
            rawXML.AppendLine("<controls>");
            rawXML.AppendLine(" ");

            // The first button starts at x 40. Each later one starts 10 pixels past the right edge
            // of the previous button (see the update at the end of the loop).
            int posX = 40;
            // An empty menuItems writes only the wrapper with no controls; the modulo lines below
            // are never reached, so there is no division by zero.
            for (int i = 0; i < menuItems.Count; i++)
            {
                menuItem item = menuItems[i];
                // Int32.Parse throws FormatException on a non-numeric id. Anything written before
                // that point stays in rawXML, leaving a partial document.
                int id = Int32.Parse(item.id) + 700;
                // The width grows 14 pixels per unit of GetMenuLength, plus 30. If it returns 4,
                // the button is 4 * 14 + 30 = 86 pixels wide.
                int width = GetMenuLength(item.name) * 14 + 30;
                rawXML.AppendLine("<control>");
                rawXML.AppendLine("  <description>Menu Item " + i + "</description>");
                rawXML.AppendLine("  <type>button</type>");
                rawXML.AppendLine("  <id>" + id + "</id>");
                rawXML.AppendLine("  <posX>" + posX + "</posX>");
                rawXML.AppendLine("  <posY>" + posY + "</posY>");
                rawXML.AppendLine("  <width>" + width + "</width>");
                rawXML.AppendLine("  <height>40</height>");
                rawXML.AppendLine("  <textureFocus>-</textureFocus>");
                rawXML.AppendLine("  <textureNoFocus>-</textureNoFocus>");
                // The item name passes through formatXMLChar before it is put in the label
                // element.
                rawXML.AppendLine("  <label>" + formatXMLChar(item.name) + "</label>");
                rawXML.AppendLine("  <font>font16</font>");
                rawXML.AppendLine("  <textcolor>ffffffff</textcolor>");
                rawXML.AppendLine("  <textColorNoFocus>ffc9c9c9</textColorNoFocus>");
                // A numeric hyperlink is written as the hyperlink element. Any other value goes
                // into an action element, escaped like the label.
                if (IsInteger(item.hyperlink))
                {
                    rawXML.AppendLine("  <hyperlink>" + item.hyperlink + "</hyperlink>");
                }
                else
                {
                    // Exit, Restart and Shutdown open no window: their name is the action.
                    rawXML.AppendLine("  <action>" + formatXMLChar(item.hyperlink) + "</action>");
                }
                // Left neighbour index. Adding Count before subtracting 1 keeps the value
                // non-negative: with 5 items, i = 0 gives (0 + 4) % 5 = 4, the last item. With a
                // single item, left and right both point back to the button itself.
                rawXML.AppendLine("  <onleft>" + (Int32.Parse(menuItems[(i + menuItems.Count - 1) % menuItems.Count].id) + 700) + "</onleft>");
                // Right neighbour index: with 5 items, i = 4 gives (4 + 1) % 5 = 0, so moving
                // right from the last button returns to the first.
                rawXML.AppendLine("  <onright>" + (Int32.Parse(menuItems[(i + 1) % menuItems.Count].id) + 700) + "</onright>");
                rawXML.AppendLine("</control>");
                rawXML.AppendLine("");

                if (showCaptions)
                {
                    // Exactly two captions per item, written as two labels stacked one under the
                    // other.
                    string[] captions = { item.caption1, item.caption2 };
                    for (int c = 0; c < captions.Length; c++)
                    {
                        rawXML.AppendLine("<control>");
                        rawXML.AppendLine("  <description>Menu Item " + i + " Caption " + (c + 1) + "</description>");
                        rawXML.AppendLine("  <type>label</type>");
                        rawXML.AppendLine("  <id>0</id>");
                        // Every item's captions sit at x 40, whatever the button's x, so all of
                        // them share one place and only the focused item's pair is visible.
                        rawXML.AppendLine("  <posX>40</posX>");
                        // Captions sit 45 and 75 pixels below the row: with posY 600 they land at
                        // 645 and 675. Since a button is 40 high, the first caption starts 5
                        // pixels under it.
                        rawXML.AppendLine("  <posY>" + (posY + 45 + c * 30) + "</posY>");
                        rawXML.AppendLine("  <width>800</width>");
                        rawXML.AppendLine("  <font>font14</font>");
                        rawXML.AppendLine("  <textcolor>ffc9c9c9</textcolor>");
                        rawXML.AppendLine("  <label>" + formatXMLChar(captions[c]) + "</label>");
                        // Uses the button id computed above (item id plus 700), so the pair shows
                        // only while this item's button has focus.
                        rawXML.AppendLine("  <visible>Control.HasFocus(" + id + ")</visible>");
                        rawXML.AppendLine("</control>");
                        rawXML.AppendLine("");
                    }
                }
                // Moves to the next button's start: a button 86 wide at x 40 puts the next one at
                // 40 + 86 + 10 = 136.
                posX = posX + width + 10;
            }

            rawXML.AppendLine("</controls>");
            rawXML.AppendLine("</window>");
        }

        /// <summary>
        /// Appends the import file of the latest-media controls to rawXML, whose ids the
        /// background conditions name: three for the moving-pictures item, two for the TV-series
        /// item, three for the music item and one for the weather item. A group is written only
        /// when its item is in the menu (its id is not 0), and is shown while its menu button or
        /// one of its own controls has focus.
        /// </summary>
        private void writeLatest()
        {
            //GENERATE LATEST
            int weather = idWeather.Length > 0 ? Int32.Parse(idWeather) : 0;
            // The first number of a group is its item's id, the others its controls' ids.
            int[][] groups = {
                new int[] { idMovingPictures1, 91919991, 91919992, 91919993 },
                new int[] { idTVSeries, 91919994, 91919995 },
                new int[] { idMusic1, 91919997, 91919998, 91919999 },
                new int[] { weather, 73071091 } };

            // An empty idWeather becomes 0 above and skips its group, while a non-numeric one
            // makes Int32.Parse throw before anything is appended.
            rawXML.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
            rawXML.AppendLine("<window>");
            rawXML.AppendLine("<controls>");
            rawXML.AppendLine(" ");

            foreach (int[] group in groups)
            {
                // An item id of 0 means that item is not in the menu, so none of its controls are
                // written.
                if (group[0] == 0) { continue; }
                // The condition ORs the item's button with each control in the group. For a
                // TV-series id of 1000 it reads
                // Control.HasFocus(1700)|Control.HasFocus(91919994)|Control.HasFocus(91919995).
                string visible = "Control.HasFocus(" + (group[0] + 700) + ")";
                for (int i = 1; i < group.Length; i++)
                {
                    visible = visible + "|Control.HasFocus(" + group[i] + ")";
                }
                // Starts at 1 because group[0] holds the item id, not a control id. Each later
                // entry becomes one button.
                for (int i = 1; i < group.Length; i++)
                {
                    rawXML.AppendLine("<control>");
                    rawXML.AppendLine("  <description>Latest " + i + "</description>");
                    rawXML.AppendLine("  <type>button</type>");
                    rawXML.AppendLine("  <id>" + group[i] + "</id>");
                    // Buttons sit 400 pixels apart at x 40, 440 and 840. Each is 380 wide, which
                    // leaves 20-pixel gaps, and the third ends at 1220.
                    rawXML.AppendLine("  <posX>" + (40 + (i - 1) * 400) + "</posX>");
                    rawXML.AppendLine("  <posY>500</posY>");
                    rawXML.AppendLine("  <width>380</width>");
                    rawXML.AppendLine("  <height>30</height>");
                    rawXML.AppendLine("  <label>Latest " + i + "</label>");
                    rawXML.AppendLine("  <font>font14</font>");
                    // Up returns focus to the item's own menu button, its id plus 700.
                    rawXML.AppendLine("  <onup>" + (group[0] + 700) + "</onup>");
                    // Left wraps around. For three controls: 1 goes to 3, 2 to 1 and 3 to 2. For
                    // weather's single control, group.Length - 1 is 1, so left points to the
                    // control itself.
                    rawXML.AppendLine("  <onleft>" + group[i == 1 ? group.Length - 1 : i - 1] + "</onleft>");
                    // Right wraps the other way: the last control goes to the first one, at index
                    // 1.
                    rawXML.AppendLine("  <onright>" + group[i == group.Length - 1 ? 1 : i + 1] + "</onright>");
                    // Every control in a group gets the same condition, so moving focus between
                    // them, or back up to the menu button, keeps the whole group shown.
                    rawXML.AppendLine("  <visible>" + visible + "</visible>");
                    rawXML.AppendLine("</control>");
                    rawXML.AppendLine("");
                }
            }

            rawXML.AppendLine("</controls>");
            rawXML.AppendLine("</window>");
        }

        /// <summary>
        /// Appends the basic home window to rawXML. It first fills bgItems, one a menu item with
        /// the id of its button, and has makeMultiImagePart2_Horizontal write the backgrounds into
        /// rawXMLBg. button2_Click puts the define tags and the backgrounds in place of the two
        /// marker comments, so both are written verbatim, the backgrounds first in the controls so
        /// that they lie beneath the rest.
        /// </summary>
        private void writeBasichome()
        {
            //GENERATE BASICHOME
            foreach (menuItem item in menuItems)
            {
                // One background per menu item, keyed by the same id as its button, the item id
                // plus 700. A non-numeric item id makes Int32.Parse throw here.
                bgItem bg = new bgItem();
                bg.id = (Int32.Parse(item.id) + 700).ToString();
                bg.imagePath = item.imagePath;
                bgItems.Add(bg);
            }
            // Runs after the loop, once bgItems holds an entry for every menu item. Nothing in
            // this method empties bgItems first, so any entries already in it stay ahead of these.
            makeMultiImagePart2_Horizontal("horizontal");

            rawXML.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
            rawXML.AppendLine("<window>");
            // Window id 35; the first control to get focus is the button numbered 61700 from the
            // menu import.
            rawXML.AppendLine("<id>35</id>");
            rawXML.AppendLine("<defaultcontrol>61700</defaultcontrol>");
            rawXML.AppendLine("<allowoverlay>no</allowoverlay>");
            rawXML.AppendLine("<disabletopbar>yes</disabletopbar>");
            // This marker sits before the controls element, at window level, where the define tags
            // are meant to end up.
            rawXML.AppendLine("<!-- RANDOM DEFINE TAGS WILL COME HERE -->");
            rawXML.AppendLine("<controls>");
            // This marker is the first thing inside controls, which puts the backgrounds ahead of
            // every control that follows.
            rawXML.AppendLine("<!-- MULTIPART WILL COME HERE -->");

            // The backgrounds' conditions test whether these hidden controls are visible; the
            // fanart plugin shows and hides them.
            for (int id = 91919294; id <= 91919298; id++)
            {
                // The loop bounds are inclusive, giving five controls with ids 91919294 through
                // 91919298. Each is a 1 by 1 image with no texture and starts hidden.
                rawXML.AppendLine("<control>");
                rawXML.AppendLine("  <description>Fanart Visibility " + id + "</description>");
                rawXML.AppendLine("  <type>image</type>");
                rawXML.AppendLine("  <id>" + id + "</id>");
                rawXML.AppendLine("  <posX>0</posX>");
                rawXML.AppendLine("  <posY>0</posY>");
                rawXML.AppendLine("  <width>1</width>");
                rawXML.AppendLine("  <height>1</height>");
                rawXML.AppendLine("  <texture>-</texture>");
                rawXML.AppendLine("  <visible>no</visible>");
                rawXML.AppendLine("</control>");
                rawXML.AppendLine("");
            }

            // The RSS controls, when enabled, come after the hidden fanart controls and before the
            // imports.
            writeRssFeed();
            // Imports the menu row and the latest-media controls, both written as separate files
            // by the other methods here.
            rawXML.AppendLine("<import>basichome.menu.xml</import>");
            rawXML.AppendLine("<import>common.basichome.latest.xml</import>");
            rawXML.AppendLine(" ");
            rawXML.AppendLine("</controls>");
            rawXML.AppendLine("</window>");
        }
    }
}
