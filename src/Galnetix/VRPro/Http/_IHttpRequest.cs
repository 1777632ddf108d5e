/*
 * Base for request URL builders. Subclasses seed builder with an endpoint and register query
 * parameters with addParam, then call getUrl, which writes those parameters after a '?' as
 * name=value& pairs.
 */
using System.Collections.Generic;
using System.Text;

namespace Galnetix.VRPro.Http
{
    public abstract class _IHttpRequest
    {
        protected StringBuilder builder;
        /// <summary>
        /// Holds one value per name; a later addParam call for the same name replaces the earlier
        /// value.
        /// </summary>
        protected Dictionary<string, string> paraDic = new Dictionary<string, string>();

        protected _IHttpRequest()
        {

        }

        /// <summary>
        /// Each entry is written as name=value&amp;, so the result ends with '&amp;', or with '?'
        /// when nothing was added. Values are appended as given, with no escaping.
        /// </summary>
        public virtual string getUrl()
        {
            builder.Append("?");
            foreach (var name in paraDic.Keys)
            {
                addString(name, paraDic[name]);
            }

            string url = builder.ToString();

            return url;
        }
        public virtual Dictionary<string, string> getDic()
        {

            return null;
        }


        protected void addParam(string name, string value)
        {
            // Removing first means a null or empty value clears any earlier value for that name
            // instead of leaving it in place.
            if (paraDic.ContainsKey(name))
            {
                paraDic.Remove(name);
            }
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            paraDic.Add(name, value);
        }

        private void addString(string name, string value)
        {
            if (builder == null)
            {
                builder = new StringBuilder();
            }
            if (!string.IsNullOrEmpty(name))
            {
                builder.Append(name);
                builder.Append("=");
                if (!string.IsNullOrEmpty(value))
                {
                    builder.Append(value);
                }
                builder.Append("&");
            }
        }

    }
}
