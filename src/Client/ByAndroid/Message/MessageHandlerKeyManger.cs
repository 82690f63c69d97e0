/*
 * Pairs outgoing requests with their replies. AddHandler stores a handler under a key taken from a
 * counter and returns that key. HandleMessage later finds the handler by the key, calls it once
 * and removes it.
 */
using Client.ByAndroid.Handler;
using Client.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Client.ByAndroid.Message
{
    public class MessageHandlerKeyManger
    {
        #region Constructor
        public MessageHandlerKeyManger()
        {
        }
        #endregion
        #region Member
        public static MessageHandlerKeyManger Instance = new MessageHandlerKeyManger();
        #endregion
        #region Interface
        public string AddHandler(IHandler handler)
        {
            // Keys are the counter written in decimal, starting at "1", so each one differs from
            // every earlier key in the run.
            string key = _GenerateMessageKeyString();
            _messageKeyMap.Add(key, handler);
            return key;
        }
        public void HandleMessage(string key, BaseMessage msg)
        {
            LogUtil.LogWithPrefix("MessageKeyManger HandleMessage key:" + key, "Obdator: ");
            IHandler handler;
            // An unknown or already-used key is ignored. A stored null handler is not called, but
            // its entry is still removed.
            if (_messageKeyMap.TryGetValue(key, out handler))
            {
                if (null != handler)
                {
                    handler.OnAndroidCallBack(msg);
                }
                _messageKeyMap.Remove(key);
            }
        }
        public long ClientMessageKey
        {
            get { return _clientMessageKey; }
        }
        #endregion
        #region Implement
        private String _GenerateMessageKeyString()
        {
            ++_clientMessageKey;
            return _clientMessageKey.ToString();
        }
        #endregion
        private long _clientMessageKey = 0;
        private Dictionary<string, IHandler> _messageKeyMap = new Dictionary<string, IHandler>();
    }
}
