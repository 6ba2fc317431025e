/*
 * Runs DataStore's jobs end to end: each test posts messages as the page would and reads the JSON
 * that reaches the callback. Files go to the device's Download folder. Tests that count records
 * clear the store first, so that earlier records do not count.
 */
using Newtonsoft.Json.Linq;
using WebView = Android.Webkit.WebView;

namespace ElriRo.Tests;

/// <summary>DataStore's jobs, each sent as the page's message through the started app's web view.</summary>
public class DataStoreTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets a freshly started app.
    /// </summary>
    private readonly WebView page = Page.Start();

    private static string Download(string name) =>
        Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Download", name);

    [Fact]
    public void RecordsArePutUpsertedReadListedDeletedAndSized()
    {
        page.Send("DataStore.DeleteAllData");
        page.Send("DataStore.PutData", new { identifier = "a", dataType = "note", data = "first", size = 5 });
        // A second PutData under the same identifier leaves only the later data for a, as the
        // check below expects.
        page.Send("DataStore.PutData", new { identifier = "a", dataType = "note", data = "second", size = 5 });
        page.Send("DataStore.UpsertData", new { identifier = "b", dataType = "note", data = "first", size = 7 });
        // The record's Id is kept so the test can check that the second upsert updates this record
        // rather than adding a new one.
        var id = (int)page.Send("DataStore.GetData", new { identifier = "b" })["Data"]![0]!["Id"]!;
        page.Send("DataStore.UpsertData", new { identifier = "b", dataType = "note", data = "second", size = 7 });
        page.Send("DataStore.PutData", new { identifier = "c", dataType = "other", size = 1 });

        Assert.Equal(["second"], page.Send("DataStore.GetData", new { identifier = "a" })["Data"]!.Select(r => (string?)r["data"]));
        var b = Assert.Single(page.Send("DataStore.GetData", new { identifier = "b" })["Data"]!);
        Assert.Equal((id, "second"), ((int)b["Id"]!, (string?)b["data"]));
        Assert.Equal(["a", "b"], page.Send("ListData", new { dataType = "note" })["Data"]!.Select(r => (string?)r["identifier"]));
        // The total is the sum of the record sizes: 5 for a, 7 for b and 1 for c gives 13.
        Assert.Equal(13, (long)page.Send("DataStore.GetTotalCacheSize")["Data"]!);

        page.Send("DataStore.DeleteData", new { dataType = "note" });
        Assert.Equal(["c"], page.Send("ListData", new { dataType = "" })["Data"]!.Select(r => (string?)r["identifier"]));
        page.Send("DataStore.DeleteAllData");
        Assert.Empty(page.Send("ListData", new { dataType = "" })["Data"]!);
    }

    [Fact]
    public void FilesAreReadByRecordAndByPathInsideTheDownloadFolderOnly()
    {
        File.WriteAllText(Download("page.txt"), "content");
        page.Send("DataStore.PutData", new { identifier = "file", dataType = "file", data = Download("page.txt") });

        // The file comes back as Base64, both through its record and through a path taken relative
        // to the Download folder.
        Assert.Equal("Y29udGVudA==", (string?)page.Send("DataStore.GetFile", new { identifier = "file" })["Data"]![0]!["data"]);
        Assert.Equal("Y29udGVudA==", (string?)page.Send("DataStore.GetFileByPath", new { data = "/page.txt" })["Data"]);
        Assert.Equal(Download("page.txt"), (string?)page.Send("DataStore.GetLocationByPath", new { data = "/page.txt" })["Data"]);
        // Paths that climb out of the Download folder with .. are refused.
        Assert.False((bool)page.Send("DataStore.GetFileByPath", new { data = "../../page.txt" })["IsSuccess"]!);
        Assert.False((bool)page.Send("DataStore.GetLocationByPath", new { data = "../page.txt" })["IsSuccess"]!);
    }

    [Fact]
    public void ADownloadedBookIsListedAndRecorded()
    {
        page.Send("DataStore.DeleteAllData");
        // The book comes as a data URL. Its Base64 part is saved under the identifier in the
        // Download folder.
        page.Send("DataStore.DownloadData", new { identifier = "1700000000000.epub", data = "data:application/epub+zip;base64,Ym9vaw==" });

        Assert.Contains(Download("1700000000000.epub"), page.Send("GetDownloadedBooks")["Data"]!.Select(b => (string?)b));
        Assert.Equal("Ym9vaw==", (string?)page.Send("DataStore.GetFileByPath", new { data = "1700000000000.epub" })["Data"]);
        JToken? recorded = null;
        // The record appears some time after the download answers, so the list is polled up to 50
        // times, 100 ms apart, about 5 seconds in all.
        for (var wait = 0; wait < 50 && recorded == null; wait++, Thread.Sleep(100))
        {
            recorded = page.Send("ListData", new { dataType = "epub" })["Data"]!.FirstOrDefault();
        }
        // The record's identifier drops the .epub extension, and its size is the byte count of the
        // decoded data.
        Assert.Equal(("1700000000000", 4L), ((string?)recorded?["identifier"], (long?)recorded?["size"]));
    }

    [Fact]
    public void TheDeviceAnswersItsFreeSpaceAndId()
    {
        Assert.True((long)page.Send("DataStore.GetFreeSpace")["Data"]! > 0);
        Assert.Equal(File.ReadAllText("/etc/machine-id").Trim(), (string?)page.Send("DataStore.GetUDID")["Data"]);
    }

    [Fact]
    public void ARecordingIsAnsweredAsItsFileAndAMissingAudioFileIsRefused()
    {
        // Resuming when no recording is under way still leaves a file, which stopping answers with
        // its path and Base64 content.
        page.Send("ResumeRecording");
        var recording = page.Send("StopRecording")["Data"]!;

        Assert.True(File.Exists((string?)recording["filename"]));
        Assert.StartsWith("#!AMR", System.Text.Encoding.ASCII.GetString(Convert.FromBase64String((string)recording["encoded"]!)));
        Assert.Equal("Audio file not available.", (string?)page.Send("PlayAudio", new { data = "/no/such.amr" })["Data"]);
    }

    [Fact]
    public void AMessageThatIsNotJsonOrAPreCacheWithoutPayloadIsRefused()
    {
        AndroidLauncher.PostMessage(page, "not json");
        // Without a callback name the script is just the answer in parentheses, which the range
        // strips before the JSON is parsed.
        Assert.False((bool)JObject.Parse(page.NextScript()[1..^1])["IsSuccess"]!);
        Assert.Equal("Payload not provided.", (string?)page.Send("PreCacheResources", new { data = "" })["Data"]);
    }
}
