/*
 * Plain holder pairing a background id with an image path, both as public string fields.
 */
namespace CLRMenuEditor
{
    public class bgItem
    {
        public string id;
        public string imagePath;
    }
}
