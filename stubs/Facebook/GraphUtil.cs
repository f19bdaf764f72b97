// Stands in for the Facebook SDK's GraphUtil: builds the Graph query of a user's picture (always answered with the texture, so onlyURL adds nothing).
namespace Facebook.Unity
{
    public static class GraphUtil
    {
        public static string GetPictureQuery(string id, int? width = null, int? height = null, string type = null, bool? onlyURL = null)
        {
            string query = "/" + id + "/picture?";
            if (width != null) query += "width=" + width + "&";
            if (height != null) query += "height=" + height + "&";
            if (type != null) query += "type=" + type + "&";
            return query.TrimEnd('&', '?');
        }
    }
}
