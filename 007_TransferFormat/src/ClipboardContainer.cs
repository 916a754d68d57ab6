using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TransferFormat.ContentType;

namespace TransferFormat
{
  /// <summary>
  /// A class that provides a lists of exercise elements. 
  /// </summary>
  [Serializable]
  public class ClipboardContainer
  {
    #region members

    private Collection<KeyValuePair<Type, byte[]>> m_oClipboardElements;

    #endregion 

    #region Constructor

    /// <summary>
    /// Initializes a default instance of the <see cref="T:ClipboardContainer"/> class.
    /// </summary>
    public ClipboardContainer()
    {
      m_oClipboardElements = new Collection<KeyValuePair<Type, byte[]>>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:ClipboardContainer"/> class.
    /// </summary>
    /// <param name="oElementsForClipboard">The list of Exercise elements.</param>
    public ClipboardContainer(IEnumerable<ExerciseElement> oElementsForClipboard)
      : this()
    {
      foreach ( ExerciseElement oExerciseElement in oElementsForClipboard )
        AddExerciseElement( oExerciseElement );
    }
    #endregion

    #region methods

    /// <summary>
    /// Adds the exercise element.
    /// </summary>
    /// <param name="oExerciseElements">The list of Exercise elements.</param>
    public void AddExerciseElement( IEnumerable<ExerciseElement> oExerciseElements )
    {
      foreach ( ExerciseElement oExerciseElement in oExerciseElements )
        AddExerciseElement( oExerciseElement );
    }

    /// <summary>
    /// Adds the exercise element.
    /// </summary>
    /// <param name="oExerciseElement">The Exercise element.</param>
    public void AddExerciseElement( ExerciseElement oExerciseElement )
    {
      // Absolute resource paths are stored first so they can be resolved again in the target
      // exercise when pasting.
      oExerciseElement.MemorizeAbsoluteResourcesUri();

      XmlSerializer oSerializer = new XmlSerializer( typeof( ExerciseElement ) );
      MemoryStream oStream = new MemoryStream();
      oSerializer.Serialize( oStream, oExerciseElement );
      m_oClipboardElements.Add( new KeyValuePair<Type, byte[]>( typeof( ExerciseElement ), oStream.ToArray() ) );
    }

    /// <summary>
    /// Gets the exercise elements.
    /// </summary>
    /// <param name="oExercise">The exercise the elements are pasted into.</param>
    /// <param name="iNotPasted">The number of elements that could not be pasted.</param>
    /// <returns>the list of the elements within this containter.</returns>
    public List<ExerciseElement> GetExerciseElements( Exercise oExercise, out int iNotPasted )
    {
      iNotPasted = 0;
      List<ExerciseElement> oClipboard = new List<ExerciseElement>();
      XmlSerializer oSerializer;
      MemoryStream oStream;
      ExerciseElement oElement;

      foreach ( KeyValuePair<Type, byte[]> aKeyValuePair in m_oClipboardElements )
      {
        if ( aKeyValuePair.Key == typeof( ExerciseElement ) )
        {
          oSerializer = new XmlSerializer( aKeyValuePair.Key );
          oStream = new MemoryStream();
          oStream.Write( aKeyValuePair.Value, 0, aKeyValuePair.Value.Length );
          oStream.Flush();
          oStream.Position = 0;
          oElement = oSerializer.Deserialize( oStream ) as ExerciseElement;
          // The target exercise's temp path must be set before SetAbsoluteResourcesUri resolves
          // resources against it.
          oElement.TempPath = oExercise.TempPath;

          if ( oElement.SetAbsoluteResourcesUri() )
            oClipboard.Add( oElement );
          else
          {
            oElement.Dispose();
            iNotPasted++;
          }
        }
      }

      return oClipboard;
    }
    #endregion 

    #region properties
    /// <summary>
    /// Gets the amount of elements within this containter.
    /// </summary>
    public int Count
    {
      get { return m_oClipboardElements.Count; }
    }
    #endregion 
  }
}
