/*
 * Base for server connections that survives scene loads, takes reply notifications by message ID
 * and sends message objects.
 */
using UnityEngine;

/// <summary>
/// 解析服务器返回的数据, 调用相应的函数
/// </summary>

    public abstract class ConnectBase : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public virtual void ResposeForID(int msgID)
        {            
        }

        public abstract void SendMsg(object msgObject);
    }
