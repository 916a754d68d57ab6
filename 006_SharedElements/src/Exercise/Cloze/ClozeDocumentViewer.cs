#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Talsara.Services.Tools;
using TransferFormat.Cloze;
using TransferFormat.ContentType;
using TransferFormat.StudentSolutions;

#endregion

namespace SharedElements.Exercise.Cloze
{
	/// <summary>
	/// Hosts a copy of the exercise text in which each gap is either replaced by an answer box or
	/// kept as text, depending on the exercise type.
	/// </summary>
	public class ClozeDocumentViewer : FlowDocumentScrollViewer, IDisposable
	{
		public event EventHandler<Events.BreachEventArgs> DisplaySolutionClicked;

		private readonly SolidColorBrush m_oRightMarkerBrush = new SolidColorBrush(
			Color.FromArgb(100, 0, 255, 0));

		private readonly SolidColorBrush m_oWrongMarkerBrush = new SolidColorBrush(
			Color.FromArgb(100, 255, 0, 0));

		// Exercise containing the breaches to display.
		private ClozeExercise m_oExercise;
		private TextDecorationCollection m_oUnderlineWrongMark;
		private TextDecorationCollection m_oUnderlineCorrect;
		private TextDecorationCollection m_oUnderlineUser;
		private TextDecorationCollection m_oUnderlineWrongMarkMissing;
		private double m_dFixedBreachWidth;
		private List<BreachTextBox> m_oTextBoxList; //!< List of all available breach boxes.

		/// <summary>
		/// constructor of the ClozeDocumentViewer
		/// </summary>
		public ClozeDocumentViewer()
		{
			IsTabStop = false;
			VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;

			//Text decoration that underlines a text.
			var oUnderLine = new TextDecoration(TextDecorationLocation.Underline, null, 0.5,
			                                    TextDecorationUnit.FontRecommended, TextDecorationUnit.FontRecommended);

			//Text decoration that marks an area with a red underline.
			var oPenWrongMark =
				new Pen(
					new SolidColorBrush(Color.FromArgb(100, 203, 76, 76)), 5d);

			var oTextDecorationWrongMark = new TextDecoration(TextDecorationLocation.Underline, oPenWrongMark, 0d,
			                                                  TextDecorationUnit.FontRecommended, TextDecorationUnit.FontRecommended);

			//Text decoration that underlines text and marks an with area a red underline.
			m_oUnderlineWrongMark = new TextDecorationCollection();
			m_oUnderlineWrongMark.Add(oUnderLine);
			m_oUnderlineWrongMark.Add(oTextDecorationWrongMark);

			//Text Decoration with only the red underline. For words, which are missing.
			m_oUnderlineWrongMarkMissing = new TextDecorationCollection();
			m_oUnderlineWrongMarkMissing.Add(oTextDecorationWrongMark);

			//Text decoration that marks an with green area. 
			var oPenCorrectMark =
				new Pen(
					new SolidColorBrush(Color.FromArgb(100, 100, 203, 76)), 5d);

			//Text decoration that underlines text and marks an with a green area.
			m_oUnderlineCorrect = new TextDecorationCollection();
			m_oUnderlineCorrect.Add(oUnderLine);
			m_oUnderlineCorrect.Add(new TextDecoration(TextDecorationLocation.Underline, oPenCorrectMark, 0d,
			                                           TextDecorationUnit.FontRecommended, TextDecorationUnit.FontRecommended));

			// Text decoration that underlines text.
			m_oUnderlineUser = new TextDecorationCollection();
			m_oUnderlineUser.Add(oUnderLine);
		}


		/// <summary>
		/// Initializes the cloze document.
		/// </summary>
		/// <param name="oExercise">The Exercise.</param>
		/// <param name="bDisplayShortStoryboards">if set to <c>true</c> [display short storyboards].</param>
		/// <param name="bIsDisplayAnswerStateAllowed">if set to <c>true</c> [display answer state allowed].</param>
		public void InitializeCloze(ClozeExercise oExercise, bool bDisplayShortStoryboards, bool bIsDisplayAnswerStateAllowed)
		{
			m_oExercise = oExercise;
			// The author text is copied so that parsing and replacing gaps never changes the
			// exercise's own document.
			var flowDocCopy = FlowDocumentServices.CopyDocument((FlowDocument)oExercise.AuthorText);
			flowDocCopy.TextAlignment = TextAlignment.Left;

			var oBreaches = new Collection<Breach>();
			var oParsingErrors = new Collection<ParsingError>();
			// Parsing runs on the copy, so the Start and End pointers of each breach point into
			// the copy and must be used only with it.
			ClozeParsingServices.ParseFlowDocument(flowDocCopy, out oBreaches, out oParsingErrors);
			// The breach and error lists are replaced on every call, so older Breach references no
			// longer match any box here.
			oExercise.Breaches = oBreaches;
			oExercise.ParsingErrors = oParsingErrors;

			// Only these three types get answer boxes; every other type keeps the gaps as text and
			// clears their markers.
			if (oExercise.ClozeExerciseType == ClozeExerciseType.ClozeExercise || oExercise.ClozeExerciseType == ClozeExerciseType.SelectboxExercise
			    || oExercise.ClozeExerciseType == ClozeExerciseType.DragDropExercise)
			{
				double dMaxTextWidth = 0;
				m_oTextBoxList = new List<BreachTextBox>();

				// The index counts only breaches that have a standard solution, so it need not
				// match the breach's position in the list.
				int iIndex = 0;
				// Iterate over all Breaches and create a breack textbox.
				foreach (Breach oBreach in oExercise.Breaches)
				{
					if (oBreach.StandardSolution != null)
					{
						//Create here the textrange from the start of the document until the beginning of the breach, to be able to compare the insert position to the Paragraphs.
						string strBreachPrefix = new TextRange(flowDocCopy.ContentStart, oBreach.Start).Text;
						BreachTextBox oBreachBreachTextBox = InsertBreachTextBox(iIndex++, flowDocCopy, oBreach, strBreachPrefix,
						                                                         oExercise, bDisplayShortStoryboards,
						                                                         bIsDisplayAnswerStateAllowed);

						// A null box means no inline in any paragraph starts exactly at the breach
						// start, so that gap stays as plain text.
						if (oBreachBreachTextBox != null)
						{
							m_oTextBoxList.Add(oBreachBreachTextBox);
							if (oBreachBreachTextBox.BreachWidth > dMaxTextWidth)
							{
								dMaxTextWidth = oBreachBreachTextBox.BreachWidth;
							}

							if (oExercise.ClozeExerciseType == ClozeExerciseType.DragDropExercise)
							{
								oBreachBreachTextBox.DropTargetDragMouseOverColor = oExercise.ScrollbarColorBrush;
							}
						}
					}
					else
					{
						// A breach without a standard solution has its text removed and gets no
						// box.
						var textRange = new TextRange(oBreach.Start, oBreach.End);
						textRange.Text = "";
					}
				}

				// The widest box sets a common width, so for widths 40, 85 and 60 every box
				// becomes 85.
				if (oExercise.IsFixedBreachWidth)
				{
					//see fixed breach width issue
					foreach (var breachTextBox in m_oTextBoxList)
					{
						breachTextBox.BreachWidth = dMaxTextWidth;
					}
				}

				//see fixed breach width issue
				m_dFixedBreachWidth = dMaxTextWidth;
			}
			else
			{
				var oAllTextRange = new TextRange(flowDocCopy.ContentStart, flowDocCopy.ContentEnd);
				oAllTextRange.ApplyPropertyValue(TextElement.BackgroundProperty, null);

				foreach (Breach oBreach in oExercise.Breaches)
				{
					ClearMarkerCloze(flowDocCopy, oBreach);
				}
			}

			// The document is assigned only after all edits, so the viewer shows just the finished
			// copy.
			Document = flowDocCopy;
		}

		public void TryFocusFirstTextBox()
		{
			Action a = null;
			if ((m_oTextBoxList != null) && (m_oTextBoxList.Count > 0))
			{
				// Focus is set through the dispatcher so that it runs after the current layout
				// pass, when the box is part of the visual tree.
				this.Dispatcher.BeginInvoke(a ?? (a = () =>
					{
						m_oTextBoxList[0].SetFocus();
					}));
			}
		}

		/// <summary>
		/// Inserts a text breach at the position in the flowdocument given by the TextRange from the breach.
		/// </summary>
		/// <param name="iIndex">The index.</param>
		/// <param name="oExerciseDocument">The O exercise document.</param>
		/// <param name="oBreach">The O breach.</param>
		/// <param name="strBreachPrefix">The string breach prefix.</param>
		/// <param name="oExercise">The exercise.</param>
		/// <param name="bDisplayShortStoryboards">if set to <c>true</c> [display short storyboards].</param>
		/// <param name="bIsDisplayAnswerStateAllowed">if set to <c>true</c> [display answer state allowed].</param>
		/// <returns></returns>
		private BreachTextBox InsertBreachTextBox(int iIndex, FlowDocument oExerciseDocument, Breach oBreach, string strBreachPrefix,
		                                          ClozeExercise oExercise, bool bDisplayShortStoryboards,
		                                          bool bIsDisplayAnswerStateAllowed)
		{
			var breachBreachTextBox = new BreachTextBox(iIndex, oBreach, strBreachPrefix, oExercise, bDisplayShortStoryboards);
			// The negative bottom margin lowers the box by 7 units so it lines up more closely
			// with the surrounding text line.
			breachBreachTextBox.Margin = new Thickness(0, 0, 0, -7);
			breachBreachTextBox.IsDisplayAnswerStateAllowed = bIsDisplayAnswerStateAllowed;

			foreach (Block oBlock in oExerciseDocument.Blocks)
			{
				Paragraph paragraph = oBlock as Paragraph;
				if (paragraph != null)
				{
					foreach (Inline inline in paragraph.Inlines)
					{
						//Find the paragraph that starts exact at the position where the white space/punctuation (before) is, directly where the text begins.
						if (inline.ContentStart.CompareTo(oBreach.Start) == 0)
						{
							//Remove the text range in the flow document and marked it as a non highlight region in the ouput
							ClozeParsingServices.DeleteTextRange(new TextRange(oBreach.StartRegardPreWord, oBreach.EndRegardPostWord));

							//Insert the new textbox, which is deleted as the same position as the old original text range, at in the flow document
							InlineUIContainer oContainer = new InlineUIContainer(breachBreachTextBox,
							                                                     oBreach.StartRegardPreWord);

							if ((breachBreachTextBox.m_oPost) != null)
							{
								// NaN resets the line height to automatic so the text around the
								// box keeps normal spacing.
								breachBreachTextBox.m_oPost.LineHeight = double.NaN;
							}

							if ((breachBreachTextBox.m_oPre) != null)
							{
								breachBreachTextBox.m_oPre.LineHeight = double.NaN;
							}
							return breachBreachTextBox;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Deletes the text range which is marked as highlighted when a text breach is created in the flow document. This text range
		/// is the same as the standard solution in the context menu of a text breach.
		/// </summary>
		/// <param name="oExerciseDocument">The O exercise document.</param>
		/// <param name="oBreach">The O breach.</param>
		private void ClearMarkerCloze(FlowDocument oExerciseDocument, Breach oBreach)
		{
			//The highlight area or the standard solution is retrieved from the breach
			TextRange oStandardTextRange = ClozeParsingServices.GetStandardSolutionRange(oBreach.Range);
			if (oStandardTextRange != null)
			{
				//The text range is iterated until it is found
				TextPointer oTextPointer = oBreach.Start;
				do
				{
					// Deletion happens before the first comparison, so at least one character is
					// always removed even when Start already equals the solution start.
					oTextPointer.DeleteTextInRun(1);
					oTextPointer = oTextPointer.GetInsertionPosition(LogicalDirection.Forward);
				} while (oTextPointer.CompareTo(oStandardTextRange.Start) < 0 && oTextPointer != null && oBreach != null);

				//When the begin of the text range is found its the end position is calculated
				oTextPointer = oStandardTextRange.End.GetInsertionPosition(LogicalDirection.Forward);
				do
				{
					oTextPointer.DeleteTextInRun(1);
					oTextPointer = oTextPointer.GetInsertionPosition(LogicalDirection.Forward);
				} while (oTextPointer.CompareTo(oBreach.End) < 0 && oTextPointer != null && oBreach != null);
			}
		}

		/// <summary>
		/// Set the Document into readonly mode. being called on exam mode
		/// </summary>
		public void SetReadOnly()
		{
			// Only answer boxes can be locked; for text-only types this call does nothing.
			if ((m_oExercise.ClozeExerciseType == ClozeExerciseType.ClozeExercise) || (m_oExercise.ClozeExerciseType == ClozeExerciseType.SelectboxExercise)
			    || (m_oExercise.ClozeExerciseType == ClozeExerciseType.DragDropExercise))
			{
				if (m_oExercise.Breaches != null)
				{
					foreach (Breach oBreach in m_oExercise.Breaches)
					{
						BreachTextBox oBox = this.GetBreachTextBox(oBreach);
						if (oBox != null)
						{
							oBox.SetReadOnly();
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows sample solutions on all breaches.
		/// </summary>
		public void ShowSampleSolutions()
		{
			if (m_oExercise.Breaches != null)
			{
				foreach (Breach oBreach in m_oExercise.Breaches)
				{
					ShowSampleSolutions(oBreach);
				}
			}
		}


		/// <summary>
		/// Removes every background and decoration from the whole document, including the right,
		/// wrong and missing marks.
		/// </summary>
		public void ClearAllMarkers()
		{
			var oFullTextRange = new TextRange(Document.ContentStart, Document.ContentEnd);
			oFullTextRange.ApplyPropertyValue(TextElement.BackgroundProperty, null);
			oFullTextRange.ApplyPropertyValue(Inline.TextDecorationsProperty, null);
		}

		/// <summary>
		/// Shows the sample solutions in the breach.
		/// </summary>
		/// <param name="oBreach">The breach.</param>
		public void ShowSampleSolutions(Breach oBreach)
		{
			if (m_oExercise != null)
			{
				if (m_oExercise.ClozeExerciseType == ClozeExerciseType.ClozeExercise || m_oExercise.ClozeExerciseType == ClozeExerciseType.SelectboxExercise
				    || m_oExercise.ClozeExerciseType == ClozeExerciseType.DragDropExercise)
				{
					BreachTextBox oBox = GetBreachTextBox(oBreach);
					if (oBox != null)
					{
						oBox.ShowSampleSolutions();
					}
				}
				else
				{
					// For text-only types the sample solution is shown by underlining the breach's
					// trimmed range.
					oBreach.TrimmedEndRange.ApplyPropertyValue(Inline.TextDecorationsProperty, m_oUnderlineUser);
				}
			}
		}

		/// <summary>
		/// Gets or sets the text selection.
		/// </summary>
		/// <value>The text selection.</value>
		public TextRange TextSelection
		{
			set
			{
				// Throws on a null value, because its Start is read without a check.
				this.Selection.Select(value.Start, value.End);
			}
			get
			{
				return this.Selection;
			}
		}

		/// <summary>
		/// Gets the breach text box.
		/// </summary>
		/// <param name="iIndex">The breach index.</param>
		public BreachTextBox GetBreachTextBox(int iIndex)
		{
			if (m_oTextBoxList != null && iIndex >= 0 && iIndex < m_oTextBoxList.Count)
			{
				return m_oTextBoxList[iIndex];
			}
			return null;
		}

		/// <summary>
		/// Gets the breach text box.
		/// </summary>
		/// <param name="oBreach">The breach.</param>
		public BreachTextBox GetBreachTextBox(Breach oBreach)
		{
			if (m_oTextBoxList != null)
			{
				foreach (BreachTextBox oBox in m_oTextBoxList)
				{
					// Matches by reference, so only the Breach objects from the last
					// InitializeCloze find a box.
					if (ReferenceEquals(oBreach, oBox.Breach))
					{
						return oBox;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Shows the mark answer state.
		/// </summary>
		/// <param name="oAnswer">The o answer.</param>
		public void ShowMarkAnswerState(ClozeMarkStudentSolution oAnswer)
		{
			foreach (MarkerResult result in oAnswer.MarkerResults)
			{
				ShowMarkAnswerState(result);
			}
		}

		/// <summary>
		/// Display to student if his answer was correct or wrong by decorating the text.
		/// </summary>
		/// <param name="oResult"></param>
		public void ShowMarkAnswerState(MarkerResult oResult)
		{
			// Runs at background priority, so marks are applied after pending layout and input,
			// and may appear after this call has returned.
			Dispatcher.BeginInvoke(new ShowMarkAnswerStateDelegate(ShowMarkAnswerState), DispatcherPriority.Background,
			                       oResult.Range, oResult.AnswerState);
		}

		/// <summary>
		/// Updates the decoration of the text
		/// </summary>
		/// <param name="oRange"></param>
		/// <param name="oState"></param>
		private void ShowMarkAnswerState(TextRange oRange, AnswerState oState)
		{
			// Any other answer state leaves the range's decoration unchanged.
			if (oState == AnswerState.Wrong)
			{
				oRange.ApplyPropertyValue(Inline.TextDecorationsProperty, m_oUnderlineWrongMark);
			}
			else if (oState == AnswerState.NotAnswered)
			{
				oRange.ApplyPropertyValue(Inline.TextDecorationsProperty, m_oUnderlineWrongMarkMissing);
			}
			else if (oState == AnswerState.Correct)
			{
				oRange.ApplyPropertyValue(Inline.TextDecorationsProperty, m_oUnderlineCorrect);
			}
		}

		/// <summary>
		/// Gets the exercise.
		/// </summary>
		/// <value>The exercise.</value>
		public ClozeExercise Exercise
		{
			get
			{
				return m_oExercise;
			}
		}

		/// <summary>
		/// Gets the breaches.
		/// </summary>
		/// <value>The breaches.</value>
		public Collection<Breach> Breaches
		{
			get
			{
				// Throws if no exercise was set or after Dispose, since the exercise field is null
				// then.
				return m_oExercise.Breaches;
			}
		}

		/// <summary>
		/// Gets the fixed breach width.
		/// 
		/// This is a workaround, since the fix in the Cloze Exercise Factory is not enough to achieve the wanted in Reader, but enough for Browser.  
		/// 
		/// implemented for cloze fitb issue #613
		/// </summary>
		/// <value>The fixed breach width.</value>
		public double FixedBreachWidth
		{
			get
			{
				return m_dFixedBreachWidth;
			}
		}

		private delegate void ShowMarkAnswerStateDelegate(TextRange oRange, AnswerState oState);

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Clearing the blocks drops the inserted answer boxes along with the text.
				Document.Blocks.Clear();
				m_oExercise = null;
			}
		}

		#endregion
	}
}
