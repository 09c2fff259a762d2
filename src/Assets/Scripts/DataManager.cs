/*
 * Talks to the score server over HTTP. getTopScores fetches the score list and deserializes it
 * into ScoreList. saveScore posts a player's name and score as form fields. Both calls block until
 * the server answers.
 */
using System.Collections.Specialized;
using System.Net;
using Newtonsoft.Json;

public static class DataManager
{

    public static void savePlayer()
    {

    }

    public static ScoreList getTopScores()
    {
        var url = Static.endpointGetScores;
        string indata = string.Empty;
        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
        // Accepts a gzip-compressed response body and inflates it before reading.
        httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip;
        using (var httpResponse = httpWebRequest.GetResponse())
        {
            using (var stream = httpResponse.GetResponseStream())
            using (var reader = new System.IO.StreamReader(stream))
            {
                indata = reader.ReadToEnd();
            }
        }

        // Wrapping the body as {"scores": ...} lets a bare JSON array fill ScoreList's scores
        // property, so [{...}] becomes {"scores":[{...}]}.
        indata = "{\"scores\":" + indata + "}";
        // Deserialization    
        var result = JsonConvert.DeserializeObject<ScoreList>(indata);
        return result;
    }

    public static void saveScore(Player player)
    {
        var url = Static.endpointSaveScore;
        using (WebClient client = new WebClient())
        {

            var data = new NameValueCollection();
            data.Add("username", player.getUsername());
            data.Add("score", player.getScore().ToString());

            // Sends the fields form-encoded in a POST body.
            client.UploadValues(url, "POST", data);
        }
    }
}
