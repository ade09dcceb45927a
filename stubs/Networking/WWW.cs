// Stand-in for the engine's old WWW download class and WWWForm: requests go to StandIn.GameServer, no network.
// A GET (no body) is a download answered at once with a blank texture and empty text; a request with a body is
// a POST whose answer is the next `server` line. While StandIn.Network is offline a request fails at once.
using System.Collections.Generic;
using System.Text;
using StandIn;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        Texture2D blank;

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string text { get; private set; }
        public string error { get; private set; }

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            text = "";
            if (!Network.Online)
            {
                error = "Cannot resolve destination host";
                isDone = true;
                return;
            }
            if (postData == null)
            {
                GameServer.Request("GET", url, null, null);
                isDone = true;
            }
            else GameServer.Request("POST", url, Encoding.UTF8.GetString(postData), Answer);
        }

        void Answer(string body)
        {
            text = body;
            isDone = true;
        }

        /// <summary>The downloaded image: blank, as there is no art.</summary>
        public Texture2D texture
        {
            get { return blank ?? (blank = new Texture2D(2, 2)); }
        }

        /// <summary>The image is blank, so there is nothing to copy into the texture.</summary>
        public void LoadImageIntoTexture(Texture2D texture) { }

        public override bool keepWaiting { get { return !isDone; } }
    }

    /// <summary>Only declared as a field type in src/; nothing of it is called.</summary>
    public class WWWForm { }
}
