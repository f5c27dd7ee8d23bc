// Stand-in for the trading service's client library, which no registry serves: the command and
// result entities the client uses, and the call that sends a command to the service address.
// The command travels as JSON in an HTTP POST; the answer is a HessianResult as JSON.
using System.Net;
using System.Text;
using Newtonsoft.Json;
using com.valtetix.csClientService.entity;

namespace com.valtetix.csClientService.entity
{
    public class HessianCommand
    {
        public string command { get; set; }
        public string commandJson { get; set; }
    }

    public class HessianResult
    {
        public string result { get; set; }
        public string body { get; set; }
        public string msg { get; set; }
    }
}

namespace com.valtetix.csClientService
{
    public class ServiceClient
    {
        private readonly string url;

        public ServiceClient(string url)
        {
            this.url = url;
        }

        /// <summary>Sends the command to the service and returns its result.</summary>
        public HessianResult Send(HessianCommand cmd)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                string answer = client.UploadString(url, JsonConvert.SerializeObject(cmd));
                return JsonConvert.DeserializeObject<HessianResult>(answer);
            }
        }
    }
}
