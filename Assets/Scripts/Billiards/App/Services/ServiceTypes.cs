/*
 * Service contracts and one data pair. BitmapFontData couples a Font with its Material, and
 * IGamestateServiceHandler receives a GamestateService to set up handlers. IMessageHandler
 * connects and disconnects, polls, maps message ids to string signals, sends messages and reports
 * queue state, connection status and identity. IVocabularyService checks and looks up localized
 * strings by id, is initialised with a language and exposes a LanguageChanged event.
 */
using System;
using Gamedesire.SGS.Applogic;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services
{
    public struct BitmapFontData
    {
        public Font Font;
        public Material Material;
    }

    public interface IGamestateServiceHandler
    {
        void InitHandlers(GamestateService gamestateService);
    }

    public interface IMessageHandler
    {
        /// <summary>
        /// gid is optional and is 1 when omitted; ports is a single string, not a number.
        /// </summary>
        void Connect(string host, string ports, int id, string sid, int gid = 1);
        void Disconnect();
        void PollMessages();
        void AddMessageHandler(string messageId, Signal<string> handlingSignal);
        void RemoveMessageHandler(string messageId);
        void SendMessage(string msg_id, string parameters);
        ConnectionStatuses GetCurrentConnectionStatus();
        SimpleConnectionStatuses GetCurrentSimpleConnectionStatus();
        bool AreRemainingMessagesInQueue();
        SgsService.SgsIdentities Identity { get; }
    }

    public interface IVocabularyService
    {
        event Action<string> LanguageChanged;
        bool HasIDS(string ids);
        string GetIDS(string ids);
        void Initialize(string language);
        string CurrentLanguage { get; }
    }
}
