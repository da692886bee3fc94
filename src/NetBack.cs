using UnityEngine;
using System;


    /// <summary>
    /// 用于标识所有回包处理方法
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class NetBack : Attribute
    {


    }
