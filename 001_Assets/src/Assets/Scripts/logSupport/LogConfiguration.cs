/*
 * Keeps the list of log file names queued for upload, stored as JSON in logConfig.json inside the
 * logs folder. load must run before addLog or removeLog, and each change that alters the list is
 * saved right away.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;

public class LogConfiguration {
    private const string CONFIG_FILE = "logConfig.json";

    public List<string> logsToSend;

    public void addLog(string file) {
        // Duplicates are ignored, so repeated errors in one session queue its file only once.
        if (logsToSend.Contains(file)) {
            return;
        }

        logsToSend.Add(file);
        save();
    }

    public void removeLog(string file) {
        int id = logsToSend.IndexOf(file);
        if (id >= 0) {
            logsToSend.RemoveAt(id);
            save();
        }
    }

    public void load() {
        string configFile = getConfigFile();
        if (FileIO.isFileExists(configFile)) {
            string json = FileIO.ReadAllText(configFile);
            logsToSend = JsonMapper.ToObject<List<string>>(json);
        } else {
            logsToSend = new List<string>();
        }
    }

    private void save() {
        string json = JsonMapper.ToJson(logsToSend);
        FileIO.WriteAllText(getConfigFile(), json);
    }

    private string getConfigFile() {
        return Path.Combine(LogSupport.Logger.getLogsFolder(), CONFIG_FILE);
    }
}
