// Stand-in for the Google Play Games plugin: local sign-in, recorded achievements and scores, saved games kept in files under persistentDataPath; Offline (set by tests) fails opens and reports.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public class SavedGameMetadataUpdate
    {
        public TimeSpan? playedTime;
        public string description;

        public class Builder
        {
            readonly SavedGameMetadataUpdate update = new SavedGameMetadataUpdate();
            public Builder WithUpdatedPlayedTime(TimeSpan time) { update.playedTime = time; return this; }
            public Builder WithUpdatedDescription(string description) { update.description = description; return this; }
            public SavedGameMetadataUpdate Build() { return update; }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser, ISavedGameClient
    {
        class Metadata : ISavedGameMetadata { public string Filename { get; set; } }

        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled;
        public static bool Offline; // no network: opening a saved game times out and reports fail
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>(); // best score per leaderboard
        bool signedIn;

        static PlayGamesPlatform()
        {
            Engine.OnReset += () => { instance = null; DebugLogEnabled = false; Offline = false; Achievements.Clear(); Scores.Clear(); };
        }

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
        /// <summary>
        /// The configuration is ignored, so saved games work here whether or not EnableSavedGames
        /// was called.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return signedIn; } }
        public ISavedGameClient SavedGame { get { return this; } }

        /// <summary>
        /// Sign-in always succeeds at once with no UI, unlike the real plugin, where it can fail or
        /// be cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Debug.Log("PlayGames: signed in");
            if (callback != null) callback(true);
        }

        public void SignOut()
        {
            signedIn = false;
            Debug.Log("PlayGames: signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool reported = signedIn && !Offline;
            if (reported) Achievements[achievementID] = Math.Max(progress, Achievements.TryGetValue(achievementID, out double p) ? p : 0);
            Debug.Log("PlayGames: achievement " + achievementID + " " + progress + (!signedIn ? " (not signed in)" : Offline ? " (offline)" : ""));
            if (callback != null) callback(reported);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn) Scores[board] = Math.Max(score, Scores.TryGetValue(board, out long s) ? s : long.MinValue);
            Debug.Log("PlayGames: score " + score + " on " + board + (signedIn ? "" : " (not signed in)"));
            if (callback != null) callback(signedIn);
        }

        public void ShowAchievementsUI() { Debug.Log("PlayGames: achievements UI"); }
        public void ShowLeaderboardUI() { Debug.Log("PlayGames: leaderboard UI"); }

        static string SlotPath(ISavedGameMetadata metadata)
        {
            return Path.Combine(Application.persistentDataPath, "SavedGame_" + metadata.Filename + ".bin");
        }

        /// <summary>
        /// The data source and conflict strategy are ignored, and the callback runs within the call
        /// rather than later.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!signedIn) callback(SavedGameRequestStatus.AuthenticationError, null);
            else if (Offline) callback(SavedGameRequestStatus.TimeoutError, null);
            else if (string.IsNullOrEmpty(filename)) callback(SavedGameRequestStatus.BadInputError, null);
            else callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
        }

        /// <summary>
        /// The metadata update (played time and description) is ignored; only the data bytes are
        /// written to the slot file.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!signedIn) { callback(SavedGameRequestStatus.AuthenticationError, metadata); return; }
            if (metadata == null || data == null) { callback(SavedGameRequestStatus.BadInputError, metadata); return; }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(SlotPath(metadata), data);
            Debug.Log("PlayGames: saved game " + metadata.Filename + " written (" + data.Length + " bytes)");
            callback(SavedGameRequestStatus.Success, metadata);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback)
        {
            if (!signedIn) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            if (metadata == null || !File.Exists(SlotPath(metadata))) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            callback(SavedGameRequestStatus.Success, File.ReadAllBytes(SlotPath(metadata)));
        }
    }
}
