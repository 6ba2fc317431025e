/*
 * Executes JSON commands from the web page against local SQLite storage, the public Download
 * folder and the audio services. ExecuteData first makes sure the database file exists and was
 * created no earlier than DbMonitor.SchemaUpdated, and recreates it otherwise. It then reads
 * showFunction, payload and callbackFunction from the message and switches on the function name.
 * Every handler reached from the switch returns a serialized WebViewReturnModel, and any exception
 * that reaches ExecuteData becomes a failure reply carrying the serialized exception. Each
 * database handler opens and disposes its own connection to the shared file, and the constructor
 * sets the logger and web view as static fields.
 */
using Android.OS;
using ZALSAZO.MeldeBex.PwaTools.Controls;
using ZALSAZO.MeldeBex.PwaTools.Interface;
using ZALSAZO.MeldeBex.PwaTools.Models;
using ZALSAZO.MeldeBex.PwaTools.ViewModels;
using Microsoft.Maui.Platform;
using Newtonsoft.Json;
using SQLite;

namespace ZALSAZO.MeldeBex.PwaTools.LocalStore;

public class DataStore
{
    /// <summary>
    /// The SQLite file sits in the app's local data folder. ExecuteData compares its creation time
    /// with the schema timestamp.
    /// </summary>
    private readonly string dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "ZALSAZOStorage.DB");
    readonly IRecordAudioService _recordAudioService;
    readonly IAudioPlayerService _audioPlayerService;

    /// <summary>
    /// Static, so each new DataStore replaces the logger and web view for every instance.
    /// </summary>
    private static Microsoft.Extensions.Logging.ILogger<PwaWebView> _logger;
    private static IPwaWebView _webView;//If you want access on webview

    //The device's public Download folder, where downloaded books are saved and read
    private static string PublicPath => System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, Android.OS.Environment.DirectoryDownloads);

    /// <summary>
    /// Only stores its arguments; nothing touches the database until ExecuteData runs.
    /// </summary>
    public DataStore(IPwaWebView webView, IRecordAudioService recordAudioService, IAudioPlayerService audioPlayerService,
        Microsoft.Extensions.Logging.ILogger<PwaWebView> logger)
    {
        _webView = webView;
        _recordAudioService = recordAudioService;
        _audioPlayerService = audioPlayerService;
        _logger = logger;
    }

    /// <summary>
    /// Returns the JSON reply, and through the out parameters returns the requested function and
    /// callback names. A blank message still runs the database check and then returns IsSuccess
    /// false with Data "404".
    /// </summary>
    public string ExecuteData(string jsonEncodedData, out string function, out string callbackFunction)
    {
        // Set first because out parameters must be assigned on every path, including the catch.
        function = string.Empty;
        callbackFunction = string.Empty;

        try
        {
            #region Ensure the database and table have been created
            var dbFile = new FileInfo(dbPath);
            // The file is rebuilt when it is missing or was created before
            // DbMonitor.SchemaUpdated. A later schema timestamp therefore wipes every stored row
            // and recreates an empty GenericModel table.
            if (!dbFile.Exists || dbFile.CreationTime < DbMonitor.SchemaUpdated)
            {
                DeleteAllData();

                //Init the database connection
                using var connection = new SQLiteConnection(dbPath);

                //Create the table for Generic data with dataType as 'Inspection'
                connection.CreateTable<GenericModel>();
            }
            #endregion

            #region Process data from the web application
            if (!string.IsNullOrWhiteSpace(jsonEncodedData))
            {
                // A message of the literal "null" deserializes to null. The next line then throws,
                // and the catch turns that into a failure reply.
                var data = JsonConvert.DeserializeObject<JsonToObjectViewModel>(jsonEncodedData);
                //Set function names for logging
                function = data.showFunction;
                callbackFunction = data.callbackFunction;


                // Names match exactly and case-sensitively. Any other name, including an empty
                // one, falls through to ListData, which lists every row when payload.dataType is
                // blank. So an unknown command answers with data, not an error. Handlers that read
                // payload throw when it is null, and the catch below reports that.
                return data.showFunction switch
                {
                    "DataStore.PutData" => PutData(data.payload),
                    "DataStore.UpsertData" => UpsertData(data.payload),
                    "DataStore.GetData" => GetData(data.payload.identifier),
                    "DataStore.GetFile" => GetFile(data.payload.identifier),
                    "DataStore.GetFileByPath" => GetFileByPath(data.payload.data),
                    "DataStore.GetLocationByPath" => GetLocationByPath(data.payload.data),
                    "DataStore.DeleteData" => DeleteData(data.payload.dataType),
                    "DataStore.DeleteAllData" => DeleteAllData(),
                    "DataStore.DownloadData" => DownloadData(data.payload),
                    "DataStore.GetUDID" => GetUDID(),
                    "DataStore.SetUDID" => SetUDID(data.payload.data),
                    "DataStore.DeleteUDID" => DeleteUDID(),
                    "DataStore.GetFreeSpace" => GetFreeSpace(),
                    "DataStore.GetTotalCacheSize" => GetTotalCacheSize(),
                    "StartRecording" => StartRecording(),
                    "PauseRecording" => PauseRecording(),
                    "ResumeRecording" => ResumeRecording(),
                    "StopRecording" => StopRecording(),
                    "ResetRecording" => ResetRecording(),
                    "PlayAudio" => PlayAudio(data.payload.data),
                    "OpenLink" => OpenLink(data.payload.data),
                    "CheckMicrophonePermission" => CheckMicrophonePermission(),
                    "GetDownloadedBooks" => GetDownloadedBooks(),
                    "CancelAllDownload" => CancelAllDownloads(),
                    "PreCacheResources" => PreCacheResources(data.payload.data),
                    _ => ListData(data.payload.dataType),
                };
            }
            #endregion
        }
        catch (Exception ex)
        {
            // The exception itself is serialized to a JSON string and nested inside Data, so Data
            // holds a second JSON document.
            return JsonConvert.SerializeObject(new WebViewReturnModel { Data = JsonConvert.SerializeObject(ex), IsSuccess = false });
        }


        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false, Data = "404" });
    }

    /// <summary>
    /// Resolves a path relative to the public folder to an absolute file path. Slashes are trimmed
    /// from both ends so Path.Combine does not treat the argument as rooted and discard the base.
    /// Anything that resolves outside the folder, such as "../x", is refused.
    /// </summary>
    private string GetLocationByPath(string path)
    {
        var publicPath = PublicPath;
        var filePath = Path.Combine(publicPath, path.Trim('/'));
        if (!IsWithinFolder(publicPath, filePath))
        {
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false });
        }
        // An existing file answers with its absolute path in Data.
        if (File.Exists(filePath))
        {
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = filePath });
        }

        //Get the 13-digit file id from the path
        var fileId = path.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries).
                        FirstOrDefault(m => m.Length == 13 && Int64.TryParse(m, out _));
        // The id must be a whole segment of exactly 13 characters that parses as a long. For
        // "books/42/1234567890123/page.html" the id is "1234567890123", and subFolder, everything
        // before it with slashes trimmed, is "books/42".
        if (fileId == null)
        {
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false });
        }
        //Get the folder name( Book ID / Journal ID) from path
        var subFolder = path.Substring(0, path.IndexOf(fileId) - 1).Trim('/');

        //Search for epub or epubx
        var epubPath = Path.Combine(publicPath, subFolder, fileId + ".epub");
        var epubxPath = Path.Combine(publicPath, subFolder, fileId);

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false });
    }

    private string CancelAllDownloads()
    {
        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    /// <summary>
    /// Lists the full paths of all .epub and .epubx files anywhere under the public folder. The
    /// reply does not wait for the database step below. A missing folder or a listing error still
    /// answers success with an empty list.
    /// </summary>
    private string GetDownloadedBooks()
    {
        IEnumerable<string> downloaded;
        try
        {

            var path = PublicPath;
            if (Directory.Exists(path))
            {
                var epubFiles = Directory.GetFiles(path, "*.epub", System.IO.SearchOption.AllDirectories);
                var epubxFiles = Directory.GetFiles(path, "*.epubx", System.IO.SearchOption.AllDirectories);
                downloaded = epubFiles.Concat(epubxFiles);
                if (downloaded != null)
                {
                    // Runs in the background after the reply is built. Each file whose name
                    // without extension is not yet an identifier in the table gets an "epub" row
                    // with its byte size and path, which GetTotalCacheSize later sums. Errors here
                    // are swallowed.
                    Task.Run(() => //Log file under DbTable("GenericModel", dataType = epub).GetData()
                    {
                        try
                        {
                            using var connection = new SQLiteConnection(dbPath);

                            foreach (var file in downloaded)
                            {
                                // For ".../42/1234567890123.epubx" the identifier becomes
                                // "1234567890123", so an .epub and an .epubx with the same name
                                // share one row.
                                var id = Path.GetFileNameWithoutExtension(file);
                                var rec = connection.Table<GenericModel>().FirstOrDefault(s => s.identifier == id);
                                if (rec == null)
                                {
                                    connection.Insert(new GenericModel
                                    {
                                        identifier = id,
                                        size = File.ReadAllBytes(file).Length,
                                        data = file,
                                        dataType = "epub",
                                        dateTime = DateTime.Now.ToString("o")
                                    });
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    });//End of Task.Run
                }

                return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = downloaded });
            }
        }
        catch (Exception)
        {

        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = new List<string>() });
    }

    #region Database echoes
    /// <summary>
    /// Matches on identifier and dataType together. When a row exists, its Id is copied onto the
    /// incoming model so Update writes over that record; otherwise a new row is inserted.
    /// </summary>
    private string UpsertData(GenericModel model)
    {
        using var connection = new SQLiteConnection(dbPath);

        var rec = connection.Table<GenericModel>().FirstOrDefault(s => s.identifier == model.identifier && s.dataType == model.dataType);
        if (rec != null)
        {
            model.Id = rec.Id;
            connection.Update(model);
        }
        else
        {
            connection.Insert(model);
        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    #endregion

    /// <summary>
    /// Reads Settings.Secure.AndroidId through the application context and returns it as Data.
    /// </summary>
    private static string GetUDID()
    {
        string id = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = id });
    }

    private static string DeleteUDID()
    {
        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = "Deleted" });
    }

    /// <summary>
    /// Echoes its argument back as Data.
    /// </summary>
    private static string SetUDID(string data)
    {
        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = data });
    }

    /// <summary>
    /// Blocks on the permission check through .Result and only reports the status; CheckStatusAsync
    /// never prompts the user.
    /// </summary>
    private static string CheckMicrophonePermission()
    {
        return JsonConvert.SerializeObject(new WebViewReturnModel
        {
            IsSuccess = Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.Microphone>().Result == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted
        });
    }

    /// <summary>
    /// Returns the file's bytes as Base64, under the same folder check as GetLocationByPath. Only a
    /// missing file or folder is caught here, and that leads to an IsSuccess false reply; other
    /// read errors propagate to ExecuteData. An empty file also yields failure, because its Base64
    /// string is empty.
    /// </summary>
    private string GetFileByPath(string path)
    {
        var encoded = string.Empty;
        var publicPath = PublicPath;
        var filePath = Path.Combine(publicPath, path.Trim('/'));
        if (!IsWithinFolder(publicPath, filePath))
        {
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false });
        }

        try
        {
            encoded = System.Convert.ToBase64String(File.ReadAllBytes(filePath));
        }
        catch (Exception ex) when (ex is DirectoryNotFoundException || ex is FileNotFoundException)
        {
            //Get the 13-digit file id from the path
            var fileId = path.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries).
                                FirstOrDefault(m => m.Length == 13 && Int64.TryParse(m, out _));
            if (fileId == null)
            {
                return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false });
            }
            //Get the folder name( Book ID / Journal ID) from path
            var subFolder = path.Substring(0, path.IndexOf(fileId) - 1).Trim('/');

            //Search for epub or epubx
            var epubPath = Path.Combine(publicPath, subFolder, fileId + ".epub");
            var epubxPath = Path.Combine(publicPath, subFolder, fileId);

        }

        if (!string.IsNullOrWhiteSpace(encoded))
        {
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = encoded });
        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false });
    }

    /// <summary>
    /// Reads each matching row's data field as a file path and replaces it with that file's Base64
    /// content; size is not copied into the reply rows. If any row's path no longer exists, the
    /// whole call fails through ExecuteData's catch.
    /// </summary>
    private string GetFile(string identifier)
    {
        List<GenericModel> table = new();
        using (var connection = new SQLiteConnection(dbPath))
        {
            //Fetch data
            table = connection.Table<GenericModel>().Where(s => s.identifier == identifier).ToList();
        }
        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = table.Select(m => new GenericModel { dataType = m.dataType, identifier = m.identifier, Id = m.Id, dateTime = m.dateTime, data = Convert.ToBase64String(File.ReadAllBytes(m.data)) }) });
    }

    /// <summary>
    /// Returns every row with this identifier, whatever its dataType, with data as stored.
    /// </summary>
    private string GetData(string identifier)
    {
        List<GenericModel> table = new();
        using (var connection = new SQLiteConnection(dbPath))
        {
            //Fetch data
            table = connection.Table<GenericModel>().Where(s => s.identifier == identifier).ToList();
        }
        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = table });
    }

    /// <summary>
    /// Resets the recorder and starts again through StartRecording, so the microphone permission
    /// check applies to the restart.
    /// </summary>
    private string ResetRecording()
    {
        _recordAudioService.ResetRecord();
        StartRecording();
        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    /// <summary>
    /// Calls StartRecord directly, without the permission check that StartRecording performs.
    /// </summary>
    private string ResumeRecording()
    {
        _recordAudioService.StartRecord();
        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    private string PauseRecording()
    {
        _recordAudioService.PauseRecord();
        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    /// <summary>
    /// Sums the size column over all rows of every dataType; an empty table gives 0. For rows added
    /// by GetDownloadedBooks, size is the file length in bytes.
    /// </summary>
    private string GetTotalCacheSize()
    {
        long downloadedSize = 0;
        using (var connection = new SQLiteConnection(dbPath))
        {
            downloadedSize = connection.Table<GenericModel>().Sum(s => s.size);
        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = downloadedSize });
    }

    /// <summary>
    /// A relative or malformed link makes new Uri throw, which ExecuteData reports as failure. The
    /// browser launch is waited on synchronously through .Result.
    /// </summary>
    private static string OpenLink(string data)
    {
        var uri = new Uri(data);
        var options = new Microsoft.Maui.ApplicationModel.BrowserLaunchOptions
        {
            LaunchMode = Microsoft.Maui.ApplicationModel.BrowserLaunchMode.SystemPreferred,
        };
        var opened = Microsoft.Maui.ApplicationModel.Browser.OpenAsync(uri, options).Result;

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = opened });
    }

    /// <summary>
    /// Checks only that the file exists, then hands playback to the service and returns without
    /// waiting for it to finish.
    /// </summary>
    private string PlayAudio(string audioFilePath)
    {
        if (!File.Exists(audioFilePath))
        {
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false, Data = "Audio file not available." });
        }

        _audioPlayerService.PlayAudio(audioFilePath);
        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    /// <summary>
    /// Starts recording only when microphone permission is already granted; otherwise replies with
    /// Data "no_permission". It never requests the permission.
    /// </summary>
    private string StartRecording()
    {
        if (Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.Microphone>().Result == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
        {
            _recordAudioService.StartRecord();
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false, Data = "no_permission" });
    }

    /// <summary>
    /// Takes the path returned by StopRecord and replies with that path and the recording's Base64
    /// bytes together in an anonymous object.
    /// </summary>
    private string StopRecording()
    {
        var filename = _recordAudioService.StopRecord();
        if (!File.Exists(filename))
        {
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false, Data = "Audio file not available." });
        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = new { filename, encoded = Convert.ToBase64String(File.ReadAllBytes(filename)) } });
    }

    /// <summary>
    /// Saves a Base64 data URL into the public folder under payload.identifier. Only the segment
    /// after the first comma is decoded, so "data:application/epub+zip;base64,AAAA" decodes "AAAA".
    /// A value with no comma throws and becomes a failure reply. DownloadPath in the reply is the
    /// constant "MyFiles/Downloads/", not the path written.
    /// </summary>
    private static string DownloadData(GenericModel payload)
    {
        var filename = payload.identifier;
        string extStorageDownloadDirectory = PublicPath;
        var path = "MyFiles/Downloads/";
        // identifier is not trimmed here, so an absolute identifier makes Path.Combine return it
        // unchanged, and IsWithinFolder then decides.
        var fullFilePath = System.IO.Path.Combine(extStorageDownloadDirectory, filename);
        if (!IsWithinFolder(extStorageDownloadDirectory, fullFilePath))
        {
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false });
        }
        var fs = File.Create(fullFilePath);
        var data = Convert.FromBase64String(payload.data.Split(",")[1]);
        fs.Close();
        File.WriteAllBytes(fullFilePath, data);
        return JsonConvert.SerializeObject(new WebViewReturnModel { DownloadPath = path, IsSuccess = true });
    }

    /// <summary>
    /// Unlike UpsertData, this deletes any row matching on identifier and dataType and inserts the
    /// model as a new row, so the record is replaced rather than updated in place.
    /// </summary>
    private string PutData(GenericModel model)
    {
        using var connection = new SQLiteConnection(dbPath);

        var rec = connection.Table<GenericModel>().FirstOrDefault(s => s.identifier == model.identifier && s.dataType == model.dataType);
        if (rec != null)
        {
            connection.Delete(rec);
        }

        connection.Insert(model);

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    /// <summary>
    /// Removes rows one at a time for an exact dataType. An unmatched type removes nothing and
    /// still reports success.
    /// </summary>
    private string DeleteData(string dataType)
    {
        using var connection = new SQLiteConnection(dbPath);
        var records = connection.Table<GenericModel>().Where(s => s.dataType == dataType).ToList();
        foreach (var item in records)
        {
            connection.Delete(item);
        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    /// <summary>
    /// Deletes the whole database file instead of emptying tables. When run as a command, the table
    /// is only recreated at the start of the next ExecuteData call, because the file is then
    /// missing.
    /// </summary>
    private string DeleteAllData()
    {
        if (File.Exists(dbPath))
        {
            File.Delete(dbPath);
        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    /// <summary>
    /// A blank dataType returns every row; otherwise only exact matches are returned.
    /// </summary>
    private string ListData(string dataType = "")
    {
        List<GenericModel> table = new();
        using (var connection = new SQLiteConnection(dbPath))
        {
            //Fetch all data
            var query = connection.Table<GenericModel>();

            //If data type is supplied, filter by dataType
            if (!string.IsNullOrWhiteSpace(dataType))
            {
                query = query.Where(s => s.dataType == dataType);
            }
            table = query.ToList();
        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = table });
    }

    /// <summary>
    /// Free bytes on the data partition are available blocks times block size: 1,000,000 blocks of
    /// 4096 bytes give 4,096,000,000. Both values are long, so the product is computed in 64 bits.
    /// </summary>
    private static string GetFreeSpace()
    {
        var statFs = new StatFs(Android.OS.Environment.DataDirectory.Path);
        long blocks = statFs.AvailableBlocksLong;
        long blockSize = statFs.BlockSizeLong;
        var availableBytes = blocks * blockSize;

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true, Data = availableBytes });
    }

    #region Private utilities
    /// <summary>
    /// Both paths are made absolute with "." and ".." resolved. The root gets a trailing separator,
    /// so "/x/Download2/a" does not pass for base "/x/Download", and the base folder itself does
    /// not count as inside. The comparison is ordinal, so case differences count. An empty base
    /// means the current directory.
    /// </summary>
    private static bool IsWithinFolder(string baseFolder, string filePath)
    {
        var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
        if (!Path.EndsInDirectorySeparator(root))
        {
            root += Path.DirectorySeparatorChar;
        }
        var full = Path.GetFullPath(filePath);
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Prompts for storage write access and then microphone access, each only if not yet granted,
    /// and then checks both again. The result is Granted only when both are granted, and Denied for
    /// any other combination.
    /// </summary>
    internal static async Task<Microsoft.Maui.ApplicationModel.PermissionStatus>
         RequestAndCheckPermission()
    {

        if (await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageWrite>() != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
            await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageWrite>();

        if (await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.Microphone>() != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
            await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.Microphone>();

        var storagePermission = await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageWrite>();
        var microphonePermission = await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.Microphone>();

        if (storagePermission == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted && microphonePermission == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
        {
            return Microsoft.Maui.ApplicationModel.PermissionStatus.Granted;
        }

        return Microsoft.Maui.ApplicationModel.PermissionStatus.Denied;
    }

    /// <summary>
    /// Replies with failure and a message when the payload is blank, and with success otherwise.
    /// </summary>
    private static string PreCacheResources(string payload, bool isRetry = false)
    {
        if (string.IsNullOrWhiteSpace(payload))
        {
            return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = false, Data = "Payload not provided." });

        }

        return JsonConvert.SerializeObject(new WebViewReturnModel { IsSuccess = true });
    }

    #endregion
}
