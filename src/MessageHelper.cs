/*
 * Translates between message names and numeric ids. Init fills a name-to-id table from every
 * MessageId value and must run before GetID. GetName instead looks the id up in NetMessage's
 * descriptor table and returns its ToC text.
 */
using netprotocol;
using System;
using System.Collections.Generic;

public class MessageHelper : Singleton<MessageHelper>
{
    private Array values;

    private Dictionary<string, int> dicMessage = new Dictionary<string, int>();

    public void Init()
    {
        values = Enum.GetValues(typeof(MessageId));
        for (int i = 0; i < values.Length; i++)
        {
            MessageId messageId = (MessageId)values.GetValue(i);
            // MessageId.Reconnect, for example, is keyed as "netprotocol.ReconnectToS". Add throws
            // if Init runs a second time, since the keys already exist.
            string msgName = "netprotocol." + messageId.ToString() + "ToS";
            dicMessage.Add(msgName, (int)messageId);
        }
    }

    public int GetID(string name)
    {
        if (dicMessage.ContainsKey(name))
        {
            return dicMessage[name];
        }

        UnityEngine.Debug.LogError("Error message name:" + name);
        return -1;
    }

    public string GetName(int id)
    {
        NetMessage.MsgNode value;
        if (!Singleton<NetMessage>.Instance.MsgDescDict.TryGetValue(id, out value))
        {
            UnityEngine.Debug.LogErrorFormat("can not found descriptor of message id {0}", id);
        }

        return value.ToC;
    }
}
