// Stand-in for the update server (services AvailableCheck and Updates of SocialMap.Core). It
// answers from the update descriptions in a folder it is given: every *.xml file there may hold
// elements such as
//   <update application="SocialMap" version="2.1.0.0" url="http://.../socialmal_update.exe" release="Release" />
// (release is optional). getUpdateFor answers with the highest version among the descriptions of
// the application (and release), or with none. The file a description's url names (its last path
// segment) lies beside the description in the folder; a GET of that url is answered with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SocialMap.Stubs.WebServices
{
    internal sealed class UpdateServer
    {
        private const string NAMESPACE = "http://vendor.example/webservices/";

        private readonly string _folder;

        public UpdateServer(string folder)
        {
            _folder = folder;
        }

        public string answer(SoapRequest request)
        {
            switch (request.operation)
            {
                case "isAvailable":
                    // available as long as there is a folder of descriptions to answer from
                    return SoapRequest.literalAnswer(request.operation, NAMESPACE, Directory.Exists(_folder));
                case "getUpdateFor":
                    return SoapRequest.literalAnswer(request.operation, NAMESPACE, getUpdateFor(request.get("application"), request.get("releaseName")));
                default:
                    throw new InvalidOperationException("unknown operation " + request.operation);
            }
        }

        /// <summary>
        /// The file beside the description whose url has this path, null if no description names it.
        /// </summary>
        public string file(string path)
        {
            foreach (KeyValuePair<string, XmlElement> update in updates())
            {
                Uri url;
                if (Uri.TryCreate(update.Value.GetAttribute("url"), UriKind.Absolute, out url) && url.AbsolutePath == path)
                {
                    return Path.Combine(Path.GetDirectoryName(update.Key), Path.GetFileName(url.LocalPath));
                }
            }
            return null;
        }

        /// <summary>
        /// Each update element of the descriptions in the folder, with the description's file.
        /// </summary>
        private IEnumerable<KeyValuePair<string, XmlElement>> updates()
        {
            if (!Directory.Exists(_folder))
            {
                yield break;
            }
            foreach (string file in Directory.GetFiles(_folder, "*.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                foreach (XmlElement update in doc.SelectNodes("//update"))
                {
                    yield return new KeyValuePair<string, XmlElement>(file, update);
                }
            }
        }

        /// <summary>
        /// The newest update described for the application, null if none is.
        /// </summary>
        private IDictionary<string, string> getUpdateFor(string application, string releaseName)
        {
            Version newest = null;
            string url = null;
            foreach (KeyValuePair<string, XmlElement> entry in updates())
            {
                XmlElement update = entry.Value;
                if (!string.Equals(update.GetAttribute("application"), application, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (update.HasAttribute("release") && !string.Equals(update.GetAttribute("release"), releaseName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                Version version = new Version(update.GetAttribute("version"));
                if (newest == null || version > newest)
                {
                    newest = version;
                    url = update.GetAttribute("url");
                }
            }
            if (newest == null)
            {
                return null;
            }
            Dictionary<string, string> result = new Dictionary<string, string>();
            result.Add("version", newest.ToString());
            result.Add("url", url);
            return result;
        }
    }
}
