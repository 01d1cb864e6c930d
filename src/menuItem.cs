/*
 * Plain data holder for one menu entry: its target, image and two caption texts, all as public
 * string fields.
 */
namespace CLRMenuEditor
{
    public class menuItem
    {
        public string id;
        public string name;
        public string hyperlink;
        public string imagePath;
        public string caption1;
        public string caption2;
    }
}
