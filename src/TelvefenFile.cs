/*
 * Wraps one file stream for binary or text reading and writing, with the mode picked at open time.
 * open creates a FileStream, StreamReader or StreamWriter according to AccessType, and the read
 * and write methods use whichever one matches that mode, so calling a method for another mode
 * dereferences a null stream. Every call reports through m_LastResult, which is static and so
 * shared by all instances. close releases whichever streams exist and resets the object for reuse.
 */
using System;

using System.IO;


public class TelvefenFile
{
    // 結果
    public enum Result
    {
        /// <summary>
        /// Invalid is the initial value of the shared result, before any open or close has run.
        /// </summary>
        Invalid = -1,
        Success,		// 成功
        FileNotFound,   // ファイルが見つからない
        Failed,			// 失敗
        Exception,		// 例外発生
        
        Num
    };
    
    
    // アクセス方法
    public enum AccessType
    {
        Invalid = -1,
        
        BinaryRead,
        BinaryWrite,
        TextRead,
        TextWrite,		// 書き込み専用
        TextWriteAdd,   // 追加モード
        
        Num
    };
    
 
    
    // メンバ変数
    private AccessType m_AccessType = AccessType.Invalid;
    
    private long m_Size;
    private FileStream m_Stream;
    private StreamReader m_StreamReader;
    private StreamWriter m_StreamWriter;
    

    
    // メンバ関数
    // ファイルを開く
    public TelvefenFile.Result open(int type, int res_id)
    {
        // Takes a resource id and always returns Invalid without opening anything or changing the
        // shared result.
        return Result.Invalid;
    }
    
    public TelvefenFile.Result open(AccessType type, string filename)
    {
        // Result starts at Success and is only downgraded by a missing file; exceptions from the
        // stream constructors are not caught here and propagate to the caller.
        m_LastResult = Result.Success;
        m_AccessType = type;
        
        switch(m_AccessType)
        {
        case AccessType.BinaryRead:
            if(File.Exists(filename))
            {
                // The size is recorded once at open; only BinaryRead sets a nonzero size.
                m_Stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                m_Size = m_Stream.Length;
            }
            else
                m_LastResult = Result.FileNotFound;
            
            break;
            
        case AccessType.BinaryWrite:
            // FileMode.Create truncates an existing file; m_Size stays 0 even after writes.
            m_Stream = File.Open(filename, FileMode.Create);
            m_Size = 0;
            break;
            
        case AccessType.TextRead:
            if(File.Exists(filename))
            {
                m_StreamReader = new StreamReader(filename);
            }
            else
                m_LastResult = Result.FileNotFound;
            
            break;
            
        case AccessType.TextWrite:
            // Overwrites any existing file; TextWriteAdd passes true to append instead.
            m_StreamWriter = new StreamWriter(filename);
            break;
            
        case AccessType.TextWriteAdd:
            m_StreamWriter = new StreamWriter(filename, true);
            break;
        }
        
        if(m_LastResult != Result.Success)
        {
            // A failed open leaves the object marked closed so close() and isOpen() treat it as
            // unopened.
            m_AccessType = AccessType.Invalid;
        }
        
        return m_LastResult;
    }
    
    // ファイルを閉じる
    public void close()
    {
        // Closing an unopened or failed object is a no-op and leaves the shared result unchanged.
        if(m_AccessType == AccessType.Invalid)
            return;
        
        if(m_Stream != null)
        {
            m_Stream.Close();
            m_Stream = null;
        }
        
        if(m_StreamReader != null)
        {
            m_StreamReader.Close();
            m_StreamReader = null;
        }
        
        if(m_StreamWriter != null)
        {
            m_StreamWriter.Close();
            m_StreamWriter = null;
        }
        
        m_AccessType = AccessType.Invalid;
        m_Size = 0;
        // Reset to Success for all instances, since the result field is static.
        m_LastResult = Result.Success;
    }
    
    
    // ファイルを読む
    public TelvefenFile.Result read(ref byte[] dst, int offset, int size)
    {
        // Needs a BinaryRead stream. A short read, such as at end of file, is reported as Failed
        // even though the first ret bytes were filled. Exceptions are not caught here.
        int ret = m_Stream.Read(dst, offset, size);
        if(ret == size) {
            m_LastResult = Result.Success;
        } else {
            m_LastResult = Result.Failed;
        }
        	
        return m_LastResult;
    }
    
    public TelvefenFile.Result read(ref char[] dst)
    {
        try
        {
            // Reads enough characters to fill the whole buffer.
            int ret = m_StreamReader.Read(dst, 0, dst.Length);
            
            // Fewer characters than the buffer length, for example at end of stream, is reported
            // as Failed.
            if(ret == dst.Length) {
                m_LastResult = Result.Success;
            } else {
                m_LastResult = Result.Failed;
            }
        }
        catch(IOException ex)
        {
            // Only IOException is caught; other exceptions from Read pass to the caller.
            m_LastResult = Result.Exception;
            TelvefenSystem.setExceptionText(ex.StackTrace.ToString());
            Console.WriteLine("[ERROR] : " + TelvefenSystem.getLastExceptionText());
        }
            
        return m_LastResult;
    }
    
    public TelvefenFile.Result read(ref char[] dst, int offset, int size)
    {
        try
        { 
            // offset is the index into dst where characters are stored, not a file position.
            int ret = m_StreamReader.Read(dst, offset, size);

            if(ret == size) {
                m_LastResult = Result.Success;
            } else {
                m_LastResult = Result.Failed;
            }
        }
        catch(IOException ex)
        {
            m_LastResult = Result.Exception;
            TelvefenSystem.setExceptionText(ex.StackTrace.ToString());
            Console.WriteLine("[ERROR] : " + TelvefenSystem.getLastExceptionText());
        }
            
        return m_LastResult;
    }
    
    
    public String readLine()
    {
        // 文字列で返す
        return m_StreamReader.ReadLine();
    }
    
    
    
    // ファイルに書き込む
    public TelvefenFile.Result write(byte[] src, int offset, int size)
    {
        try
        {
            // Here offset is a file position: the stream seeks to it and writes src from index 0.
            // On success the shared result is not set, so the return value is whatever an earlier
            // call left.
            m_Stream.Seek(offset, SeekOrigin.Begin);
            m_Stream.Write(src, 0, size);
        }
        catch(IOException ex)
        {
            m_LastResult = Result.Exception;
            TelvefenSystem.setExceptionText(ex.StackTrace.ToString());
            Console.WriteLine("[ERROR] : " + TelvefenSystem.getLastExceptionText());
        }
        
        return m_LastResult;
    }
    
    public TelvefenFile.Result write(char[] src)
    {
        try
        {
            // Like the byte write, success leaves the shared result unchanged.
            m_StreamWriter.Write(src, 0, src.Length);
        }
        catch(IOException ex)
        {
            m_LastResult = Result.Exception;
            TelvefenSystem.setExceptionText(ex.StackTrace.ToString());
            Console.WriteLine("[ERROR] : " + TelvefenSystem.getLastExceptionText());
        }
        
        return m_LastResult;
    }
    

    public TelvefenFile.Result write(string str)
    {
        // 文字列で保存
        return write(str.ToCharArray());
    }
    
    

    // ファイルが開かれているかどうか
    public bool isOpen()
    {
        // Open means the last open succeeded and close has not run since.
        return (m_AccessType == AccessType.Invalid) ? false : true;
    }
    
    
    // ファイルサイズを返す
    public long getSize()
    {
        return m_Size;
    }
    
    
    // 最後にアクセスが成功したかどうか
    private static Result m_LastResult = Result.Invalid;
    
    public static Result getLastResult()
    {
        return m_LastResult;
    }
}
