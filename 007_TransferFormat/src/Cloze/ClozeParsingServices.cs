/*
 * Finds cloze gaps written in square brackets in a WPF FlowDocument and works on their text.
 * ParseFlowDocument turns hyperlinks into plain runs and records table ranges. It then walks the
 * document and hands each character up to the last bracket of a run to ParseTextPassage.
 * ParseTextPassage pairs brackets into Breach objects, each with the letters or digits attached
 * before and after, or reports ParsingErrors. For one breach, GetPresettingRanges splits the text
 * before its first slash into ordered solution pieces and brace-marked presettings.
 * RemovePresettingMarker deletes those braces in place, and GetStandardSolutionRange returns a
 * gap's first answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace TransferFormat.Cloze
{
  /// <summary>
  /// Services to parse a cloze.
  /// </summary>
  public sealed class ClozeParsingServices
  {
    /// <summary>
    /// Gets the standard solution.
    /// </summary>
    /// <param name="oRange">o range.</param>
    /// <returns></returns>
    public static TextRange GetStandardSolutionRange(TextRange oRange)
    {
      // Returns the text from the first character that is not a bracket or slash up to, but not
      // including, the next ] or /; for [cat/dog] that is cat, and a leading space counts as
      // content. The walk is not limited to oRange's end. It returns null if no content character,
      // or no terminator after one, is found before the document ends.
      TextRange oSolution = null;
      TextRange oNext;
      TextPointer oTemp;
      TextPointer oPosStart = oRange.Start;
      TextPointer oPosEnd = null;
      // Position of the terminator; once set it ends the loop.
      TextPointer oStolenStart = null;

      do
      {
        oTemp = oPosStart.GetNextInsertionPosition( LogicalDirection.Forward );
        if ( oTemp != null )
        {
          oNext = new TextRange( oPosStart, oTemp );
          if ( oNext.Text.Length == 1 )
          {
            switch ( oNext.Text )
            {
              case "[":
                break;
              case "]":
              case "/":
                {
                  // A ] or / ends the answer only after its first character was found, so in [/x]
                  // the slash is skipped and the result is x.
                  if ( oPosEnd != null )
                    oStolenStart = oPosStart;
                }
                break;
              default:
                {
                  if ( !string.IsNullOrEmpty( oNext.Text ) )
                  {
                    // Only the first content character is kept, so oPosEnd becomes the start of
                    // the returned range.
                    if ( oPosEnd == null )
                      oPosEnd = oPosStart;
                  }
                  else if ( oPosEnd != null )
                    oStolenStart = oPosStart;
                }
                break;
            }
          }
        }

        if ( oStolenStart != null )
          break;

        // Steps one insertion position; null at the document end stops the loop.
        oTemp = oPosStart.GetNextInsertionPosition( System.Windows.Documents.LogicalDirection.Forward );
        oPosStart = oTemp;

      } while ( oTemp != null );

      if ( oPosEnd != null && oStolenStart != null )
        oSolution = new TextRange( oPosEnd, oStolenStart );

      return oSolution;
    }

    /// <summary>
    /// Parses the flow document.
    /// </summary>
    /// <param name="oDocument">o document.</param>
    /// <param name="oBreaches">o breaches.</param>
    /// <param name="oErrors">o errors.</param>
    public static void ParseFlowDocument( FlowDocument oDocument,
      out Collection<Breach> oBreaches, out Collection<ParsingError> oErrors )
    {
      // Initialize the the outgoing collections.
      oBreaches = new Collection<Breach>();
      oErrors = new Collection<ParsingError>();
      // Text-Ranges with tables.
      Collection<TextRange> oTables = new Collection<TextRange>();
      // Hyperlinks
      Collection<Inline> oHyPerLinks = new Collection<Inline>();

      // Only top-level blocks are looked at: tables directly in the document are recorded as
      // ranges, and hyperlinks directly in its paragraphs are collected.
      foreach ( Block oBlock in oDocument.Blocks )
      {
        Table oTable = oBlock as Table;

        if ( oTable != null )
          oTables.Add( new TextRange( oTable.ContentStart, oTable.ContentEnd ) );
        else
        {
          Paragraph oPara = oBlock as Paragraph;

          if ( oPara != null )
          {
            foreach ( Inline oInline in oPara.Inlines )
              if ( oInline is Hyperlink )
                oHyPerLinks.Add( oInline );
          }
        }
      }

      // Hyperlinks are replaced only after the first loop, so no inline collection changes while
      // it is being enumerated. Each hyperlink with text becomes a plain Run of that text, so its
      // brackets are scanned like ordinary text; a hyperlink without text stays.
      foreach ( Inline oHiperLink in oHyPerLinks )
      {
        TextRange oTemp = new TextRange( oHiperLink.ContentStart, oHiperLink.ContentEnd );

        if ( !string.IsNullOrEmpty( oTemp.Text ) )
        {
          Paragraph oParent = oHiperLink.Parent as Paragraph;

          if ( oParent != null )
          {
            oParent.Inlines.InsertBefore( oHiperLink, new Run( oTemp.Text ) );
            oParent.Inlines.Remove( oHiperLink );
          }
        }
      }

      TextPointer oTempStart = oDocument.ContentStart;
      TextPointer oPosBracketOpen = null;

      do
      {
        // A whole context span (a text run or an element edge) is skipped when it holds no
        // bracket. Otherwise a single insertion step goes to ParseTextPassage, so a run is scanned
        // character by character until its last bracket is passed.
        TextPointer oTempEnd = oTempStart.GetNextContextPosition( LogicalDirection.Forward );
        if ( oTempEnd != null )
        {
          TextRange oTempRange = new TextRange( oTempStart, oTempEnd );
          if ( oTempRange.Text.Contains( "[" ) || oTempRange.Text.Contains( "]" ) )
          {
            oTempEnd = oTempStart.GetNextInsertionPosition( LogicalDirection.Forward );
            if ( oTempEnd != null )
            {
              oTempRange = new TextRange( oTempStart, oTempEnd );
              ParseTextPassage( oBreaches, oErrors, oTables, ref oTempRange, ref oPosBracketOpen );
            }

            // Advances from the start rather than the span end, so the rest of the same span is
            // tested again on the next pass.
            oTempStart = oTempStart.GetNextInsertionPosition( LogicalDirection.Forward );
          }
          else
            oTempStart = oTempEnd;
        }
        else
          oTempStart = null;
      } while ( oTempStart != null );

      // A bracket that was opened but never closed.
      if ( oPosBracketOpen != null )
        oErrors.Add( new ParsingError( oPosBracketOpen, oDocument.ContentEnd,
          ParsingError.ParsingErrorType.MissingSquaredBracketClose ) );
    }

    /// <summary>
    /// Parses the text passage.
    /// </summary>
    /// <param name="oBreaches">o breaches.</param>
    /// <param name="oErrors">o errors.</param>
    /// <param name="oTables">o tables.</param>
    /// <param name="oParsingText">o parsing text.</param>
    /// <param name="oPosBracketOpen">o pos bracket open.</param>
    private static void ParseTextPassage( Collection<Breach> oBreaches,
      Collection<ParsingError> oErrors, Collection<TextRange> oTables,
      ref TextRange oParsingText, ref TextPointer oPosBracketOpen )
    {
      // oPosBracketOpen carries an open bracket across calls and is cleared when a gap closes or
      // an error ends it. Single symbols are handled here, and longer insertion steps are split
      // further down.
      if ( oParsingText.Text.Length == 1 )
      {
        bool bTreatTextPointer = true;

        // Attempt to catch bracket within inline elements.
        var oEmbeddedElement =
          oParsingText.Start.GetAdjacentElement( LogicalDirection.Forward );

        if ( oEmbeddedElement != null )
        {
          // An embedded UI element right after this position cannot be inside a gap. An open
          // bracket is reported as InvalidInlineElement and dropped, and this position is not
          // examined further.
          if ( oEmbeddedElement is InlineUIContainer )
          {
            if ( oPosBracketOpen != null )
            {
              oErrors.Add( new ParsingError( oPosBracketOpen, oParsingText.Start,
                ParsingError.ParsingErrorType.InvalidInlineElement ) );
              oPosBracketOpen = null;
            }

            bTreatTextPointer = false;
          }
        }

        // An open breach must not reach into a table.
        if ( bTreatTextPointer && oPosBracketOpen != null )
        {
          // While a bracket is open, any character inside a table ends that gap.
          // InvalidInlineElement is reported from the bracket to the position just before the
          // table, and the character is not examined further.
          int iTable = IsTextPointerInTextRanges( oTables, oParsingText.Start );
          if ( iTable != -1 )
          {
            oErrors.Add( new ParsingError( oPosBracketOpen,
              oTables[iTable].Start.GetNextInsertionPosition( LogicalDirection.Backward ),
              ParsingError.ParsingErrorType.InvalidInlineElement ) );
            oPosBracketOpen = null;
            bTreatTextPointer = false;
          }
        }

        if ( !bTreatTextPointer )
          return;

        switch ( oParsingText.Text )
        {
          // A [ or ] inside a table is ignored entirely; it neither opens nor closes a gap.
          case "[":
            {
              // Do not handle symbols inside tables.
              if ( IsTextPointerInTextRanges( oTables, oParsingText.Start ) != -1 )
                return;

              // A second [ before any ] reports the earlier one as unclosed, from it to this
              // bracket, and the new one becomes the open bracket; in [a [b] only [b] becomes a
              // breach.
              if ( oPosBracketOpen != null )
              {
                // Mismatching bracket pairs.
                oErrors.Add( new ParsingError( oPosBracketOpen, oParsingText.End,
                  ParsingError.ParsingErrorType.MissingSquaredBracketClose ) );
              }

              oPosBracketOpen = oParsingText.Start;
            }
            break;
          case "]":
            {
              // Do not handle symbols inside tables.
              if ( IsTextPointerInTextRanges( oTables, oParsingText.Start ) != -1 )
                return;

              // A ] with no open bracket is reported on its own and changes nothing else.
              if ( oPosBracketOpen == null )
              {
                // Missing opening bracket.
                oErrors.Add( new ParsingError( oParsingText.Start, 
                  oParsingText.End, ParsingError.ParsingErrorType.MissingSquaredBracketOpen ) );
                return;
              }

              // The pre-word search is bounded by the previous breach's EndRegardPostWord, or by
              // the document start for the first breach.
              var oLastBreachEnd = oParsingText.Start.DocumentStart;
              if ( oBreaches.Count > 0 )
                oLastBreachEnd = oBreaches[oBreaches.Count - 1].EndRegardPostWord;

              var oPreWord = GetPreBreachTextPointer( oPosBracketOpen, oLastBreachEnd );
              // The post-word search is bounded only by the document end.
              var oPostWord = GetPostBreachTextPointer( oParsingText.End, oParsingText.Start.DocumentEnd );

              // The Breach gets the attached word start or null, the [ position, the position
              // after ], and the attached word end or null.
              oBreaches.Add( new Breach( oPreWord, oPosBracketOpen, oParsingText.End, oPostWord ) );
              oPosBracketOpen = null;
            }
            break;
        }
      }
      else if (oParsingText.Text.Length > 1
                  && !string.Equals(oParsingText.Text, "\r\n"))
      {
        // An insertion step longer than one character is walked symbol by symbol. Each bracket
        // symbol is fed back through the single-character branch, and the paragraph break text
        // \r\n is skipped.
        var start = oParsingText.Start;
        do
        {
          var end = start.GetPositionAtOffset(1, LogicalDirection.Forward);
          if (end != null)
          {
            var oOneLetterRange = new TextRange(start, end);
            if (oOneLetterRange.Text.Length > 0)
            {
              if (oOneLetterRange.Text.Contains("[") || oOneLetterRange.Text.Contains("]"))
                ParseTextPassage(oBreaches, oErrors, oTables, ref oOneLetterRange, ref oPosBracketOpen);
            }
          }

          var oTemp = start.GetPositionAtOffset(1, LogicalDirection.Forward);
          start = oTemp;
        } while ((start.CompareTo(oParsingText.End) < 0));
      }
    }

    /// <summary>
    /// Gets the start of the word part that is directly attached in front of a breach.
    /// </summary>
    /// <param name="oBreachStart">The position of the opening bracket.</param>
    /// <param name="oLastBreachEnd">The end of the previous breach.</param>
    /// <returns>The start of the attached word part, or null if there is none.</returns>
    private static TextPointer GetPreBreachTextPointer( TextPointer oBreachStart, TextPointer oLastBreachEnd )
    {
      // The range covers the [ and the character after it. A pre word is looked for only when the
      // gap's content starts with a letter or digit, so [ x] or [.x] never gets one.
      TextPointer oNext = oBreachStart.GetNextInsertionPosition( LogicalDirection.Forward )
        .GetNextInsertionPosition( LogicalDirection.Forward );
      TextRange oRange = new TextRange( oNext, oBreachStart );

      if ( oRange.Text.Length > 1 && char.IsLetterOrDigit( oRange.Text[1] ) )
      {
        TextPointer oWordStart = oBreachStart;
        TextPointer oPrevious = oWordStart.GetNextInsertionPosition( LogicalDirection.Backward );

        // Walks backwards one insertion position at a time while the character before is a letter
        // or digit and the position stays after the previous breach's bound; for sun[shine] it
        // stops before s.
        while ( oPrevious != null && oPrevious.CompareTo( oLastBreachEnd ) > 0 )
        {
          oRange = new TextRange( oPrevious, oWordStart );
          if ( oRange.Text.Length <= 0 || !char.IsLetterOrDigit( oRange.Text, 0 ) )
            break;

          oWordStart = oPrevious;
          oPrevious = oWordStart.GetNextInsertionPosition( LogicalDirection.Backward );
        }

        // Returns null when not even one letter or digit precedes the bracket.
        if ( oWordStart.CompareTo( oBreachStart ) == 0 )
          return null;

        return oWordStart;
      }

      return null;
    }

    /// <summary>
    /// Gets the end of the word part that is directly attached behind a breach.
    /// </summary>
    /// <param name="oBreachEnd">The position behind the closing bracket.</param>
    /// <param name="oDocumentEnd">The end of the document.</param>
    /// <returns>The end of the attached word part, or null if there is none.</returns>
    private static TextPointer GetPostBreachTextPointer( TextPointer oBreachEnd, TextPointer oDocumentEnd )
    {
      // The range holds the last character inside the gap and the ]. A post word is looked for
      // only when that character is a letter or digit.
      TextPointer oPrevious = oBreachEnd.GetNextInsertionPosition( LogicalDirection.Backward )
        .GetNextInsertionPosition( LogicalDirection.Backward );
      TextRange oRange = new TextRange( oPrevious, oBreachEnd );

      if ( oRange.Text.Length > 0 && char.IsLetterOrDigit( oRange.Text[0] ) )
      {
        TextPointer oWordEnd = oBreachEnd;
        TextPointer oNext;

        // Extends forward over letters and digits, up to the document end; for [sun]ny the result
        // lies after y.
        do
        {
          oNext = oWordEnd.GetNextInsertionPosition( LogicalDirection.Forward );
          if ( oNext == null )
            break;

          oRange = new TextRange( oNext, oWordEnd );
          if ( oRange.Text.Length <= 0 || !char.IsLetterOrDigit( oRange.Text, 0 ) )
            break;

          oWordEnd = oNext;
        } while ( oNext != null && oNext.CompareTo( oDocumentEnd ) < 0 );

        // Returns null when the ] is not directly followed by a letter or digit.
        if ( oWordEnd.CompareTo( oBreachEnd ) == 0 )
          return null;

        return oWordEnd;
      }

      return null;
    }

    #region Precting
    /// <summary>
    /// Removes the presetting marker.
    /// </summary>
    /// <param name="oBreach">o breach.</param>
    public static void RemovePresettingMarker( Breach oBreach )
    {
      // Deletes every { and } in the document itself between the breach's start and end. It moves
      // by context spans and narrows to single insertion steps only in spans that hold a brace.
      TextPointer oNext;
      TextPointer oStart = oBreach.Start;

      do
      {
        oNext = oStart.GetNextContextPosition( LogicalDirection.Forward );
        // Spans are clipped at the breach end so the scan stops there.
        if ( oNext != null && oNext.CompareTo( oBreach.End ) > 0 )
          oNext = oBreach.End;
        if ( oNext != null && oStart.CompareTo( oBreach.End ) < 0 )
        {
          TextRange oRange = new TextRange( oStart, oNext );
          if ( oRange.Text.Contains( "{" ) || oRange.Text.Contains( "}" ) )
          {
            // The distance to the breach end, taken before and after the call, shows whether a
            // brace was deleted. If it shrank, oStart already stands before the next character and
            // must stay, or that character would be skipped; if unchanged, it steps on. For {a}, {
            // is removed with oStart in place, then a is checked.
            int iOffset = oStart.GetOffsetToPosition( oBreach.End );
            oNext = oStart.GetNextInsertionPosition( LogicalDirection.Forward );
            if ( oNext != null )
            {
              oRange = new TextRange( oStart, oNext );
              RemovePresettingMarker( oBreach, ref oRange );
            }

            if ( oStart.GetOffsetToPosition( oBreach.End ) == iOffset )
              oStart = oStart.GetNextInsertionPosition( LogicalDirection.Forward );
          }
          else
            oStart = oNext;
        }
        else
          oStart = null;
      } while ( oStart != null );
    }

    /// <summary>
    /// Removes the presetting marker.
    /// </summary>
    /// <param name="oBreach">o breach.</param>
    /// <param name="oParsingText">o parsing text.</param>
    private static void RemovePresettingMarker( Breach oBreach, ref TextRange oParsingText )
    {
      // Each brace is removed from its own run; the caller steps on only when nothing was removed.
      if ( oParsingText.Text.Length == 1 )
      {
        // DeleteTextInRun(1) removes the one symbol right after Start, which here is the brace.
        switch ( oParsingText.Text )
        {
          case "{":
            oParsingText.Start.DeleteTextInRun( 1 );
            break;
          case "}":
            oParsingText.Start.DeleteTextInRun( 1 );
            break;
        }
      }
      else if ( oParsingText.Text.Length > 1
                  && !string.Equals( oParsingText.Text, "\r\n" ) )
      {
        // A multi-character step is scanned symbol by symbol, sending each brace through the
        // single-character branch.
        TextPointer start = oParsingText.Start;
        do
        {
          TextPointer end = start.GetPositionAtOffset( 1, LogicalDirection.Forward );
          if ( end != null )
          {
            TextRange oOneLetterRange = new TextRange( start, end );
            if ( oOneLetterRange.Text.Length > 0 )
            {
              if ( oOneLetterRange.Text.Contains( "{" ) || oOneLetterRange.Text.Contains( "}" ) )
                RemovePresettingMarker( oBreach, ref oOneLetterRange );
            }
          }

          TextPointer oTemp = start.GetPositionAtOffset( 1, LogicalDirection.Forward );
          start = oTemp;
        } while ( ( start.CompareTo( oParsingText.End ) < 0 ) );
      }
    }

    /// <summary>
    /// Gets the breach and presetting ranges of a breach.
    /// </summary>
    /// <param name="oBreach">o breach.</param>
    /// <param name="oBreaches">o breaches.</param>
    /// <param name="oPresettings">o presettings.</param>
    public static void GetPresettingRanges( Breach oBreach,
      out SortedList<int, TextRange> oBreaches, out SortedList<int, TextRange> oPresettings )
    {
      // Initialize the the outgoing collections.
      oBreaches = new SortedList<int, TextRange>();
      oPresettings = new SortedList<int, TextRange>();

      // Both lists share one running index, so their keys merged give the breach's pieces in text
      // order. For [a{b}c], [a is solution piece 0, {b} is presetting 1 and c] is solution piece
      // 2; solution pieces keep their brackets.
      TextPointer oNext;
      TextPointer oStart = oBreach.Start;
      TextPointer oPosBracketOpen = null;
      // oTempStart marks where the current solution piece begins and moves behind each accepted
      // presetting.
      TextPointer oTempStart = oBreach.Start;
      TextRange oTempRange;
      int index = 0;

      do
      {
        oNext = oStart.GetNextContextPosition( LogicalDirection.Forward );
        if ( oNext != null && oNext.CompareTo( oBreach.End ) > 0 )
          oNext = oBreach.End;
        if (oNext != null && oStart.CompareTo(oBreach.End) < 0)
        {
          oTempRange = new TextRange( oStart, oNext );
          if (oTempRange.Text.Contains("{") || oTempRange.Text.Contains("}") || oTempRange.Text.Contains("/"))
          {
            oNext = oStart.GetNextInsertionPosition( LogicalDirection.Forward );
            if ( oNext != null )
            {
              oTempRange = new TextRange( oStart, oNext );
              // False means a / was reached. The piece before it has been added, and nothing after
              // it, including the trailing piece, is collected; for [a{b}c/d] the pieces end with
              // c.
              if ( !ParseTextPassageForPresettings( oBreach, ref oTempStart, ref index,
                oPresettings, oBreaches, ref oTempRange, ref oPosBracketOpen ) )
                return; 
            }

            oStart = oStart.GetNextInsertionPosition( LogicalDirection.Forward );
          }
          else
            oStart = oNext;
        }
        else
        {
          // At the breach end, the text after the last presetting is added unless it holds nothing
          // but braces and square brackets. A remainder of only spaces still counts, because runs
          // of spaces are shortened to one, not removed.
          if ( oTempStart.CompareTo( oStart ) < 0 )
          {
            TextRange oTempEnd = new TextRange( oTempStart, oStart );
            string removeUnnececaryStuff = oTempEnd.Text.Replace( "{", "" ).Replace( "}", "" ).Replace( "]", "" ).Replace( "[", "" );
            while(removeUnnececaryStuff.Contains("  "))
              removeUnnececaryStuff = removeUnnececaryStuff.Replace("  ", " ");
            if (removeUnnececaryStuff.Length > 0)
              oBreaches.Add(index++, oTempEnd);
          }

          oStart = null;
        }
      } while ( oStart != null );
    }

    /// <summary>
    /// Parses the text passage for presettings.
    /// </summary>
    /// <param name="oBreach">o breach.</param>
    /// <param name="oBreachStart">o breach start.</param>
    /// <param name="iIndex">The i index.</param>
    /// <param name="oPresetting">o presetting.</param>
    /// <param name="oBreachList">o breach list.</param>
    /// <param name="oParsingText">o parsing text.</param>
    /// <param name="oPosBracketOpen">o pos bracket open.</param>
    /// <returns></returns>
    private static bool ParseTextPassageForPresettings(
      Breach oBreach, ref TextPointer oBreachStart,
      ref int iIndex, SortedList<int, TextRange> oPresetting,
      SortedList<int, TextRange> oBreachList, ref TextRange oParsingText,
      ref TextPointer oPosBracketOpen )
    { 
      TextRange oStandardSolution;
      TextRange oWithoutOpen, oBeforeAndOpen;
      TextPointer oStart;
      TextPointer oEnd;
      TextRange oOneLetterRange;

      // Returns false only at a /, which ends the standard solution; { records an open brace, and
      // a later } closes a presetting.
      if ( oParsingText.Text.Length == 1 )
      {
        switch ( oParsingText.Text )
        {
          case "/":
            {
              // The text from the current piece start to the slash becomes the last solution piece
              // unless it is empty.
              oStandardSolution = new TextRange( oBreachStart, oParsingText.Start );
              if ( !string.IsNullOrEmpty( oStandardSolution.Text ) )
                oBreachList.Add( iIndex++, oStandardSolution );

              return false;
            }
          case "{":
            // A second { before any } just moves the start, so in {a{b} the presetting is {b} and
            // {a stays in the solution piece.
            oPosBracketOpen = oParsingText.Start;
            break;
          case "}":
            {
              // A } with no open { is ignored.
              if ( oPosBracketOpen != null )
              {
                oWithoutOpen = new TextRange( oPosBracketOpen, oParsingText.End );

                // Empty braces such as {} or { } are dropped, and their text stays in the
                // following solution piece.
                if ( oWithoutOpen.Text.Replace( "{", "" ).Replace( "}", "" ).Trim().Length > 0 )
                {
                  oBeforeAndOpen = new TextRange( oBreachStart, oPosBracketOpen );

                  // The text before the presetting is stored only if it holds more than braces,
                  // brackets and white space, so [{b}c] yields just {b} and c].
                  if ( oBeforeAndOpen.Text.Replace( "{", "" ).Replace( "}", "" ).Replace("]", "").Replace("[","").Trim().Length > 0 )
                    oBreachList.Add( iIndex++, oBeforeAndOpen );

                  oPresetting.Add( iIndex++, oWithoutOpen );
                  oBreachStart = oParsingText.End; 
                }

                oPosBracketOpen = null;
              }
            }
            break;
        }
      }
      else if ( oParsingText.Text.Length > 1 && !string.Equals( oParsingText.Text, "\r\n" ) )
      {
        oStart = oParsingText.Start;
        do
        {
          oEnd = oStart.GetPositionAtOffset( 1, LogicalDirection.Forward );
          // Symbols are checked only up to the breach end.
          if ( oEnd != null && oEnd.CompareTo( oBreach.End ) <= 0 )
          {
            oOneLetterRange = new TextRange( oStart, oEnd );
            if ( oOneLetterRange.Text.Length > 0 )
            {
              if ( oOneLetterRange.Text.Contains( "{" ) || oOneLetterRange.Text.Contains( "}" ) || oOneLetterRange.Text.Contains( "/" ) )
              {
                if ( !ParseTextPassageForPresettings( oBreach, ref oBreachStart, ref iIndex,
                  oPresetting, oBreachList, ref oOneLetterRange, ref oPosBracketOpen ) )
                  return false;
              }
            }
          }

          TextPointer oTemp = oStart.GetPositionAtOffset( 1, LogicalDirection.Forward );
          oStart = oTemp;
        } while ( ( oStart.CompareTo( oParsingText.End ) < 0 ) );
      }

      return true;
    }

    /// <summary>
    /// Gets the element that contains the point.
    /// </summary>
    /// <param name="oTextRanges">The elements.</param>
    /// <param name="oPointer">The point.</param>
    /// <returns>The index of the element that contains the point.</returns>
    private static int IsTextPointerInTextRanges(
      Collection<TextRange> oTextRanges, TextPointer oPointer )
    {
      // Returns the index of the first range that contains the pointer, or -1 when none does;
      // callers read -1 as outside every table.
      int iCount = 0;
      foreach ( TextRange oTextRange in oTextRanges )
      {
        if ( oTextRange.Contains( oPointer ) )
          return iCount;

        iCount++;
      }

      return -1;
    }
    #endregion 

    #region Delete

    /// <summary>
    /// Deletes the text range.
    /// </summary>
    /// <param name="oRange">The range to delete.</param>
    public static void DeleteTextRange( TextRange oRange )
    {
      // Assigning an empty string deletes the range's content from its document.
      oRange.Text = string.Empty;
    }
    #endregion 
  }
}
