/*
 * Converts objects to and from protobuf-net bytes. The constructor scans its own assembly once and
 * registers every class marked ProtoContract by its short type name. Deserialize uses that table
 * to pick the target type from a message name, while Serialize needs no lookup.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

public class ProtobufUtility
{
    private Dictionary<string, Type> mProtobufType = new Dictionary<string, Type>();

    public ProtobufUtility()
    {
        InitProtobufTypes(GetType().Assembly);
    }

    public byte[] Serialize(object data)
    {
        byte[] result = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            Serializer.Serialize(memoryStream, data);
            // Rewinds the stream, which serialization left at its end, so Read copies from the
            // first byte.
            memoryStream.Position = 0L;
            int length = (int)memoryStream.Length;
            result = new byte[length];
            memoryStream.Read(result, 0, length);
        }

        return result;
    }

    public object Deserialize(byte[] data, string messageName)
    {
        Type typeByName = GetTypeByName(messageName);
        using (MemoryStream source = new MemoryStream(data))
        {
            return RuntimeTypeModel.Default.Deserialize(source, null, typeByName);
        }
    }

    private void InitProtobufTypes(Assembly assembly)
    {
        Type[] types = assembly.GetTypes();
        foreach (Type type in types)
        {
            ProtoContractAttribute[] contracts = (ProtoContractAttribute[])type.GetCustomAttributes(typeof(ProtoContractAttribute), inherit: false);
            if (contracts.Length > 0 && type.IsClass)
            {
                // Add throws if two contract classes in different namespaces share a short name.
                mProtobufType.Add(type.Name, type);
            }
        }
    }

    public Type GetTypeByName(string name)
    {
        // An unregistered name throws KeyNotFoundException.
        return mProtobufType[name];
    }
}
