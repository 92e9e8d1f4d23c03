// Stand-in for NIFCLOUD mobile backend's NCMBFile (NCMB): a file "downloaded" from a local folder
// instead of the cloud. The folder is NCMBFile.localFolder (host-settable); by default the env
// NCMB_FILE_DIR, else ./ncmb under the current directory. FetchAsync reads the file and calls back
// at the next UnityEngine.Host.Frame (end of the current Step, or the next Step when called outside
// one), as a network reply comes back later; a missing file calls back with an NCMBException.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace NCMB
{
    public delegate void NCMBGetFileCallback(byte[] data, NCMBException error);

    public class NCMBFile
    {
        static string folder;
        static readonly List<Action> pending = new List<Action>();

        /// <summary>Where files are fetched from.</summary>
        public static string localFolder
        {
            get
            {
                if (folder != null) { return folder; }
                string env = Environment.GetEnvironmentVariable("NCMB_FILE_DIR");
                return string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "ncmb") : env;
            }
            set { folder = value; }
        }

        static NCMBFile()
        {
            Host.Frame += Deliver;
            Host.Resetting += () => pending.Clear();
        }

        readonly string fileName;

        public NCMBFile(string FILE_NAME)
        {
            fileName = FILE_NAME;
        }

        public void FetchAsync(NCMBGetFileCallback CALLBACK)
        {
            pending.Add(() =>
            {
                string path = Path.Combine(localFolder, fileName);
                byte[] data = null;
                NCMBException error = null;
                if (File.Exists(path))
                {
                    data = File.ReadAllBytes(path);
                    Debug.Log("[ncmb] fetch " + fileName + " -> " + data.Length + " bytes");
                }
                else
                {
                    error = new NCMBException("File not found: " + fileName);
                    Debug.Log("[ncmb] fetch " + fileName + " -> not found");
                }
                if (CALLBACK != null) { CALLBACK(data, error); }
            });
        }

        static void Deliver()
        {
            Action[] now = pending.ToArray();
            pending.Clear();
            foreach (Action a in now)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogError("[ncmb] " + e);
                }
            }
        }
    }
}
