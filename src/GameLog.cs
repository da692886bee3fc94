/*
 * Writes text lines to a file, each ended with CRLF. Open creates the file at path, and Close
 * flushes and releases both streams. Until Open succeeds, every write produces nothing.
 * WriteFormat flushes after each line, and BeginFrame and EndFrame bracket one frame's entries
 * with a header and a flush.
 */
using UnityEngine;
using System.IO;

public class GameLog
{
    private FileStream _logFile;
    private StreamWriter _writer;

    public bool Open(string path)
    {
        {
            //! 要求 path 必须是绝对路径，或者相对于应用程序的根目录
            //路径不为空的时候才允许打开日志文件流
            if (path != string.Empty)
            {
                // FileMode.Create replaces any existing file at the path.
                _logFile = new FileStream(path, FileMode.Create);
                _writer = new StreamWriter(_logFile);

                return true;
            }
            return false;
        }
    }
    public void Close()
    {
        {
            //如果文件流和写入流打开的，则关闭它们
            if (_writer != null)
            {
                _writer.Flush();
                _writer.Close();
                // The writer is flushed and closed before the file stream it wraps.
                _logFile.Close();
                _logFile = null;
                _writer = null;
            }
        }
    }
    public void Write(string str)
    {
            if (_writer != null)
            {
                _writer.Write(str + "\r\n");
            }
    }

    public void WriteFormat(string format, params object[] parameters)
    {
        string content = string.Format(format, parameters);
        Write(content);
        Flush();
    }

    public void Flush()
    {
        if (_writer != null)
        {
            //! 防止中途抛异常可以输出一些日志
            _writer.Flush();
        }
    }

    public void BeginFrame(int frameNo)
    {
        if (!isWritable())
            return;

        string content = string.Format("------------------------------------Frame {0}---------------------------------------------", frameNo);
        // Write adds its own CRLF, so the header is followed by a blank line.
        Write(content + "\r\n");

    }

    public void EndFrame()
    {
        if (!isWritable())
            return;

        Flush();
    }

    public void LogFormat(string format, params object[] parameters)
    {
        if (!isWritable())
            return;

        WriteFormat(format, parameters);
    }

    private bool isWritable()
    {
        return _writer != null;
    }
}
