using UnityEngine;
using System;


    /// <summary>
    /// 用于标识所有回包数据类
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NetBack : Attribute
    {


    }
