/*
 * Builds a PDF report from snapshot entries in an in-memory DevExpress rich-edit document. The
 * constructor sets the default font and adds a coloured one-cell title banner. Each AddEntry
 * appends a two-column table, on a new page for every entry after the first, holding an optional
 * title row, one row per extra field, and the images two to a row. WriteToFile and GetBytes export
 * the whole document using the title from SetDocumentTitle, so that title must be set first. After
 * Dispose the object must not be used.
 */
using System;
using System.Drawing;
using System.IO;
using DevExpress.Office.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using System.Linq;
using CSM.Shared.Helpers;
using Clt.Export;
using CYNOTECManagedReports.Properties;
using Color = System.Drawing.Color;

namespace ManagedReports.Snapshots
{
	public class SnapshotPdfGenerator : IEventEntriesPdf, IDisposable
	{
		public SnapshotPdfGenerator()
		{
			_srv = new RichEditDocumentServer();
			_doc = _srv.Document;

			InitializeDocument();
			AddHeader();
		}

		public void SetDocumentTitle(string title)
		{
			_documentTitle = title;
		}

		public void AddEntry(PdfImageEntry entry)
		{
			if (_entryCount > 0)
			{
				_doc.AppendText(DevExpress.XtraRichEdit.Characters.PageBreak.ToString());
			}

			var paragraph = _doc.Paragraphs.Append();
			
			// Images get title rows only when at least two of them have a non-empty title.
			bool isDualColumn = entry.Images.Count(x => !string.IsNullOrEmpty(x.Title)) > 1;

			// 1 row below each image for its title, when more than one image has a title
			int imageRowStep = isDualColumn ? 2 : 1;
			
			int rowCount = 0;
			// Example: a title, 2 fields and 3 images in dual-column mode give the title at row 0,
			// fields at rows 1-2, images from row 3, and 1 + 2 + (3+1)/2*2 = 7 rows.
			int entryTitleRowIndex = !string.IsNullOrEmpty(entry.Title) ? rowCount++ : -1;
			int firstExtraFieldIndex = rowCount;
			rowCount += entry.AdditionalFields.Count;
			int firstImageRowIndex = -1;
			if (entry.Images.Count > 0)
			{
				firstImageRowIndex = rowCount;
				rowCount += (entry.Images.Count + 1) / 2 * imageRowStep;
			}

			var table = _doc.Tables.Create(paragraph.Range.Start, rowCount, 2);
			table.TableLayout = TableLayoutType.Autofit;
			table.PreferredWidthType = WidthType.FiftiethsOfPercent;
			// 100% becomes 5000 in the fiftieths-of-percent unit.
			table.PreferredWidth = ToFiftiethsOfPercent(100);
			table.TopPadding = table.BottomPadding = table.LeftPadding = table.RightPadding = DefaultCellPadding;
			table.TableAlignment = TableRowAlignment.Center;

			if (!string.IsNullOrEmpty(entry.Title))
			{
				var cell = table.Rows[entryTitleRowIndex].FirstCell;
				// The entry title spans both columns.
				table.MergeCells(cell, cell.Next);
				_doc.InsertSingleLineText(cell.Range.Start, entry.Title);
				SetFontSize(cell.Range, DetailsTitleFontSize);
			}

			int rowIndex = firstExtraFieldIndex;
			foreach (var field in entry.AdditionalFields)
			{
				var row = table.Rows[rowIndex++];
				_doc.InsertSingleLineText(row.FirstCell.Range.Start, field.Title);
				_doc.InsertSingleLineText(row.FirstCell.Next.Range.Start, field.Value);
			}

			if (entry.Images.Count > 0)
			{
				for (int imageIndex = 0; imageIndex < entry.Images.Count; imageIndex++)
				{
					var imageData = entry.Images[imageIndex];

					// Image n goes to pair row n/2, column n%2; in dual-column mode each pair row
					// is a title row followed by an image row.
					int rowIndexShift = imageIndex / 2;
					var row = table.Rows[firstImageRowIndex + (rowIndexShift * imageRowStep)];
					
					int columnIndex = imageIndex % 2;
					var cell = row.Cells[columnIndex];

					if (isDualColumn)
					{
						if (entry.Images.Count == 1)
						{
							table.MergeCells(cell, cell.Next);
						}

						// DateTime.MinValue marks an image with no timestamp, so its title gets no
						// line break.
						bool hasTime = imageData.Time != DateTime.MinValue;

						var titleRange = _doc.InsertText(cell.Range.Start, imageData.Title + (hasTime ? "\r\n" : ""));
						if (hasTime)
						{
							var timeRange = _doc.InsertText(titleRange.End, 
								imageData.Time.ToShortDateString() + " " + imageData.Time.ToShortTimeString());

							var cp = _doc.BeginUpdateCharacters(timeRange);
							cp.FontSize = 8F;
							_doc.EndUpdateCharacters(cp);
						}

						// The image goes into the same column of the row below its title.
						cell = row.Next.Cells[columnIndex];
					}

					// A single image spans both columns.
					if (entry.Images.Count == 1)
					{
						table.MergeCells(cell, cell.Next);
					}

					if (imageData.ImageStream != null)
					{
						var image = _doc.Images.Insert(cell.Range.Start, DocumentImageSource.FromStream(imageData.ImageStream));
						RichEditHelper.ScaleImage(_srv, image,
							new System.Windows.Thickness(cell.LeftPadding, cell.TopPadding, cell.RightPadding, cell.TopPadding), 0.33F);

						
						// Centres the image within its cell.
						var pp = _doc.BeginUpdateParagraphs(cell.Range);
						pp.Alignment = ParagraphAlignment.Center;
						_doc.EndUpdateParagraphs(pp);
					}
				}
			}

			// Counted after the table is built, so the next entry starts on a new page.
			_entryCount++;
		}

		public void WriteToFile(string path)
		{
			// FileMode.Create overwrites an existing file.
			using (var fs = new FileStream(path, FileMode.Create))
			{
				_srv.ExportToPdf(fs, GetExportOptions());
			}
		}

		public byte[] GetBytes()
		{
			using (var ms = new MemoryStream())
			{
				_srv.ExportToPdf(ms, GetExportOptions());
				return ms.ToArray();
			}
		}

		public void Dispose()
		{
			// Calls after the first do nothing.
			if (_srv != null)
			{
				_srv.Dispose();
				_srv = null;
				_doc = null;
			}
		}

		private void InitializeDocument()
		{
			RichEditHelper.InitializeDocument(_doc);

			// new paragraphs can inherit font from table cells
			_doc.DefaultCharacterProperties.FontName = FontFamily;
		}

		private void AddHeader()
		{
			var table = _doc.Tables.Create(_doc.Range.End, 1, 1);
			table.PreferredWidthType = WidthType.FiftiethsOfPercent;
			table.PreferredWidth = ToFiftiethsOfPercent(100);
			table.TopPadding = table.BottomPadding = table.LeftPadding = table.RightPadding = DefaultCellPadding;
			table.TableAlignment = TableRowAlignment.Center;
			
			table.TableBackgroundColor = HeaderBackgroundColor;
			// The borders take the background colour, so the banner shows no visible frame.
			table.Borders.Left.LineColor = table.TableBackgroundColor;
			table.Borders.Top.LineColor = table.TableBackgroundColor;
			table.Borders.Right.LineColor = table.TableBackgroundColor;
			table.Borders.Bottom.LineColor = table.TableBackgroundColor;
			
			var cell = table[0, 0];
			
			_doc.InsertSingleLineText(cell.Range.Start, ProductInformation.Replace(Resources.STR_PdfReport_DocumentTitle));
			SetFontSize(cell.Range, HeaderFontSize);
		}

		private PdfExportOptions GetExportOptions()
		{
			var opts = new PdfExportOptions();
			PdfOptions.Update(opts, _documentTitle);
			return opts;
		}

		private void SetFontSize(DocumentRange range, float size)
		{
			var cp = _doc.BeginUpdateCharacters(range);
			cp.FontSize = size;
			_doc.EndUpdateCharacters(cp);
		}
		
		private static float ToFiftiethsOfPercent(float percent)
		{
			// Example: 100 percent becomes 5000, the unit that WidthType.FiftiethsOfPercent
			// expects.
			return percent * 50;
		}
		
		private DevExpress.XtraRichEdit.RichEditDocumentServer _srv;
		private Document _doc;

		private string _documentTitle;

		private int _entryCount;
		
		private static readonly string FontFamily = "Segoe UI";
		private static readonly float DefaultCellPadding = 0.1F;
		private static readonly Color HeaderBackgroundColor = Color.FromArgb(106, 204, 203);
		private static readonly float HeaderFontSize = 24;
		private static readonly float DetailsTitleFontSize = 20;
	}
}
