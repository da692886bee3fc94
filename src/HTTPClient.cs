/*
 * Sends a login request over HTTP as a coroutine. The message object is serialized with protobuf
 * and posted with Unity's WWW, and a successful response body is deserialized as the "LoginToC"
 * message.
 */
using UnityEngine;
using System.Collections;
using System;


    /// <summary>
    /// HTTP协议，需要实现来创建HTTP连接
    /// </summary>
    public class HTTPClient : MonoBehaviour
{
        /// <summary>
        /// 也即发送登录的询问，HTTP请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="msgObject"></param>
        public IEnumerator LoginRequest(String url, object msgObject)
        {
            byte[] protobufData = NetCore.ProtobufUtility.Serialize(msgObject);

            yield return StartCoroutine(WWWRequest(url, protobufData));
        }

        /// <summary>
        /// 发送WWW请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postData"></param>
        public IEnumerator WWWRequest(string url, byte[] postData)
        {
            yield return StartCoroutine(wwwFromServer(url, postData));
        }

        IEnumerator wwwFromServer(string url, byte[] postData )
        {
            WWW www = new WWW(url,postData);
            yield return www;
            // After the yield the request has finished; a response with a non-null error is passed
            // over with no handling or retry.
            if (www.isDone)
            {
                if (www.error == null)
                {
                    NetCore.ProtobufUtility.Deserialize(www.bytes, "LoginToC");
                }
            }
        }
    }
