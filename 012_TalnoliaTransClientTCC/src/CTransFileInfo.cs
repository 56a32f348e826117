/*
 * Holds one file's name, path, size and extension, plus its progress and loading factors. Only an
 * assignment to FileExt derives FileSupported and FileLoadingFactor through CTCCUtils, and a later
 * FileExt assignment replaces any value written directly to FileSupported.
 */
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;
using system = global::System; 

namespace Talnolia.TransClient.TCC
{
  public class CTransFileInfo
  {
    #region Private Members

    private string m_FileName;
    private string m_FilePath;
    private long m_FileSize;
    private string m_FileExt;
    private int m_ProgressFactor;
    private bool m_Supported;
    private int m_LoadingFactor;

    #endregion Private Members

    #region Public Members

    /// <summary>
    /// Read-only. Only the FileExt setter writes it, and it stays 0 until a supported extension is
    /// assigned.
    /// </summary>
    public int FileLoadingFactor
    {
      get
      {
        return m_LoadingFactor;
      }
    }

    public bool FileSupported
    {
      get
      {
        return m_Supported;
      }
      set
      {
        m_Supported = value;
      }
    }

    public int FileProgressFactor
    {
      get
      {
        return m_ProgressFactor;
      }
      set
      {
        m_ProgressFactor = value;
      }
    }

    public string FileName
    {
      get
      {
        return m_FileName;
      }
      set
      {
        m_FileName = value;
      }
    }

    public string FilePath
    {
      get
      {
        return m_FilePath;
      }
      set
      {
        m_FilePath = value;
      }
    }

    public long FileSize
    {
      get
      {
        return m_FileSize;
      }
      set
      {
        m_FileSize = value;
      }
    }

    public string FileExt
    {
      get
      {
        return m_FileExt;
      }
      set
      {
        m_FileExt = value;
        // Recomputed on every assignment, which overwrites any value set through FileSupported.
        m_Supported = CTCCUtils.IsFileExtensionSupported(m_FileExt);
        // An unsupported extension leaves the loading factor from any earlier supported extension
        // unchanged.
        if (m_Supported)
        {
          m_LoadingFactor = CTCCUtils.GetLoadingFactor(m_FileExt);
        }
      }
    }
    #endregion Public Members
  }
}
