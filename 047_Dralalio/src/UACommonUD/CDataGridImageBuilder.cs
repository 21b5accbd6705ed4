/*
 * Prints a DataTable as a grid onto a Graphics surface, one page per call, using the fonts, colors
 * and grid line style of a WinForms DataGrid. The table is laid out as two columns: the first is
 * sized to its widest bold value, and the second takes the rest of the printable width. A vertical
 * cursor, nNextElementPosY, starts at the top margin; caption and header drawing move it down, and
 * DrawRows resets it when a page fills. RowCount records the next row to print, so repeated calls
 * to DrawIndex or DrawDataGrid go through the table page by page until one returns false. Every
 * call repeats the header, and DrawIndex also repeats the caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace Dralalio.UACommonUD
{
    public class CDataGridImageBuilder
    {
        #region Constants
        /// <summary>
        /// Source of the printed cells. Column widths are worked out by measuring column 0 of every
        /// row, so they come out the same on every page.
        /// </summary>
        private System.Data.DataTable TheTable;
        /// <summary>
        /// Used only for its colors, fonts and grid line style. The grid's own column layout is not
        /// read.
        /// </summary>
        private DataGrid TheDataGrid;

        // The number of pixels to add to the height of each row.
        private const int kVerticalCellLeeway = 10;

        // The size of the page margins.
        private int PageWidth;
        /// <summary>
        /// PageWidth and PageHeight hold the size of the printable area inside the margins, not the
        /// size of the whole sheet.
        /// </summary>
        private int PageHeight;

        private int TopMargin;
        private int BottomMargin;

        private int LeftMargin;
        private int RightMargin;

        /// <summary>
        /// Replaces the layout with new page and margin rectangles and moves the cursor back to the
        /// top margin. Note that the page rectangle comes first here, while the constructor takes
        /// the margin rectangle first.
        /// </summary>
        public void InitPageLayout(System.Drawing.Rectangle page, System.Drawing.Rectangle margin)
        {
            PageWidth = margin.Width;
            PageHeight = margin.Height;
            TopMargin = margin.Y;
            // The bottom and right margins are whatever the margin rectangle leaves free. For
            // example, a page height of 1100, a margin Y of 100 and a margin height of 900 give a
            // bottom margin of 100.
            BottomMargin = page.Height - margin.Y - margin.Height;
            LeftMargin = margin.X;
            RightMargin = page.Width - margin.X - margin.Width;

            nNextElementPosY = TopMargin;
        }
        #endregion

        #region Fields
        // The PrintController needs this iterator,
        // to tell it if we are done printing.
        public int RowCount = 0;
        public int PageNumber = 1;
        /// <summary>
        /// The vertical drawing cursor, in page coordinates. The caption and the header are drawn
        /// at it and move it down. Rows are drawn below it without moving it, and it returns to
        /// TopMargin when a page fills.
        /// </summary>
        int nNextElementPosY = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Works out the same layout as InitPageLayout from the margin and page rectangles and
        /// places the cursor at the top margin.
        /// </summary>
        public CDataGridImageBuilder(DataGrid aGrid,
                        System.Data.DataTable aTable, 
                        System.Drawing.Rectangle marginBounds,
                        System.Drawing.Rectangle pageBounds)
        {
            // Construct the CDataGridImageBuilder.
            TheDataGrid = aGrid;
            TheTable = aTable;

            // Set the page layout from the given bounds.
            TopMargin = marginBounds.Y;
            BottomMargin = pageBounds.Height - TopMargin - marginBounds.Height;
            LeftMargin = marginBounds.X;
            RightMargin = pageBounds.Width - LeftMargin - marginBounds.Width;

            PageWidth = marginBounds.Width;
            PageHeight = marginBounds.Height;

            nNextElementPosY = TopMargin;
        }
        #endregion

        #region Utility Method
        /// <summary>
        /// Draws a single header row of column names at the cursor and moves the cursor down by one
        /// text line height.
        /// </summary>
        public void DrawHeader(Graphics g)
        {
            SolidBrush gridHeaderFontBrush = new SolidBrush(TheDataGrid.HeaderForeColor);
            SolidBrush gridHeaderBackBrush = new SolidBrush(TheDataGrid.HeaderBackColor);
            Pen gridLinePen = new Pen(TheDataGrid.GridLineColor, 2);
            StringFormat TheStringFormat = new StringFormat();
            TheStringFormat.Trimming = StringTrimming.EllipsisCharacter;
            TheStringFormat.FormatFlags = (StringFormatFlags.NoWrap | StringFormatFlags.LineLimit);
            int[] columnwidth = new int[2];


            float leftview = 0;
            // Finds the widest first-column value across all rows. It is measured in bold because
            // that column is printed in bold.
            for (int i = 0; i < TheTable.Rows.Count; i++)
                leftview = Math.Max(g.MeasureString(TheTable.Rows[i][0].ToString(), new Font(TheDataGrid.Font, FontStyle.Bold)).Width, leftview);

            // Set Column widths as 1/2 of view or display name length
            columnwidth[0] = (int)(Math.Min(leftview + 50, PageWidth / TheTable.Columns.Count));
            columnwidth[1] = PageWidth - columnwidth[0];

            float nextlinepos = (float)nNextElementPosY;

            // The header row is one line of the grid font tall. Longer names do not wrap; the
            // NoWrap format cuts them with an ellipsis.
            float rowheight = g.MeasureString("T", TheDataGrid.Font).Height;
            float leftmargin = LeftMargin;

            RectangleF headerbounds = new RectangleF(0, 0, 0, 0);
            RectangleF newrowsize = new RectangleF(0, 0, 0, 0);
            newrowsize.X = LeftMargin;
            newrowsize.Y = nextlinepos;
            newrowsize.Height = rowheight;
            newrowsize.Width = PageWidth;

            // The outline is drawn first and the fill second, so the fill paints over the half of
            // the 2-pixel outline that lies inside the rectangle.
            g.DrawRectangle(gridLinePen, newrowsize.X, newrowsize.Y, newrowsize.Width, newrowsize.Height);
            g.FillRectangle(gridHeaderBackBrush, newrowsize);

            for (int j = 0; j < TheTable.Columns.Count; j++)
            {
                RectangleF newcolumnsize = new RectangleF(leftmargin, nextlinepos, columnwidth[j], rowheight);
                // When the loop ends, headerbounds holds the last column's cell, and its Bottom is
                // the bottom of the header row.
                headerbounds = newcolumnsize;
                // draw only cell lines that are visible
                if (leftmargin + columnwidth[j] <= PageWidth + LeftMargin)
                {
                    // Draw the header text.
                    g.DrawString(TheTable.Columns[j].ToString(), new
                        Font(TheDataGrid.HeaderFont, FontStyle.Bold),
                        gridHeaderFontBrush,
                        newcolumnsize,
                        TheStringFormat);
                }
                leftmargin += columnwidth[j];
            }
            if (TheDataGrid.GridLineStyle != DataGridLineStyle.None)
                // Draw bottom of header line
                g.DrawLine(gridLinePen, LeftMargin, headerbounds.Bottom, PageWidth, headerbounds.Bottom);

            // Moves the cursor below the header so that DrawRows starts underneath it.
            nNextElementPosY += (int)newrowsize.Height;

        }

        // Draws rows, returns true if there are more rows to print.
        public bool DrawRows(Graphics g)
        {
            // Collects the bottom y of each drawn row; horizontal grid lines are drawn at these
            // positions.
            ArrayList lines = new ArrayList();
            // Finishes as the lower edge of the last visible cell drawn, which is where the
            // vertical grid lines stop.
            int bottom = nNextElementPosY;

            try
            {
                SolidBrush gridForeBrush = new SolidBrush(TheDataGrid.ForeColor);
                SolidBrush gridBackBrush = new SolidBrush(TheDataGrid.BackColor);
                SolidBrush gridBackAlternateBrush = new SolidBrush(TheDataGrid.AlternatingBackColor);
                Pen gridLinePen = new Pen(TheDataGrid.GridLineColor, 2);
                StringFormat TheStringFormat = new StringFormat(StringFormatFlags.NoClip);
                TheStringFormat.Alignment = StringAlignment.Near;
                TheStringFormat.LineAlignment = StringAlignment.Near;
                int[] columnwidth = new int[2];

                float leftview = 0;
                for (int i = 0; i < TheTable.Rows.Count; i++)
                    leftview = Math.Max(g.MeasureString(TheTable.Rows[i][0].ToString(), new Font(TheDataGrid.Font, FontStyle.Bold)).Width, leftview);

                // Set Column widths as 1/2 of view or display name length
                columnwidth[0] = (int)(Math.Min(leftview + 50, PageWidth / TheTable.Columns.Count)); ;
                columnwidth[1] = PageWidth - columnwidth[0];

                // Starting from RowCount lets each call pick up at the first row not yet printed
                // on an earlier page.
                int i2 = RowCount;

                RectangleF newrowsize = new RectangleF(0, 0, 0, 0);

                float rowheight = g.MeasureString("T", TheDataGrid.Font).Height;
                float nextlinepos = nNextElementPosY;

                for (int i = i2; i < TheTable.Rows.Count; i++)
                {
                    System.Data.DataRow theRow = TheTable.Rows[i];
                    int leftmargin = LeftMargin;

                    // Figure out the height of this row.
                    float maxHeight = 0;

                    // The row height is that of the tallest cell once its text is wrapped to the
                    // column width. Newlines are turned into spaces so only the width decides the
                    // wrapping. For example, cells of one and three wrapped lines give a row three
                    // lines tall.
                    for (int j = 0; j < TheTable.Columns.Count; j++)
                    {
                        string tempstr;
                        tempstr = theRow[j].ToString();
                        tempstr = tempstr.Replace("\n", " ");
                        SizeF labelsize = g.MeasureString(tempstr, TheDataGrid.Font, columnwidth[j]);
                        float tempfload = labelsize.Height;
                        maxHeight = Math.Max(tempfload, maxHeight);
                    }
                    float newlineheight = maxHeight;


                    newrowsize.Width = PageWidth;
                    // nextlinepos becomes the bottom of this row. The row rectangle runs from the
                    // previous bottom down to it, across the full printable width.
                    nextlinepos += newlineheight;

                    newrowsize.X = LeftMargin;
                    newrowsize.Y = nextlinepos - newlineheight;
                    newrowsize.Height = newlineheight;

                    lines.Add(nextlinepos);

                    // Draw the stripped line row background.
                    if (i % 2 == 0)
                    {
                        // Stripes follow the absolute table row index, so the pattern carries on
                        // across page breaks. Even rows use BackColor and odd rows use
                        // AlternatingBackColor.
                        g.FillRectangle(gridBackBrush, newrowsize);
                    }
                    else
                    {
                        g.FillRectangle(gridBackAlternateBrush, newrowsize);
                    }

                    for (int j = 0; j < TheTable.Columns.Count; j++)
                    {
                        RectangleF newcolumnsize = new RectangleF(leftmargin, nextlinepos - newlineheight, columnwidth[j], newlineheight);

                        // Draw only cell lines that are visible.
                        if (leftmargin + columnwidth[j] <= PageWidth + LeftMargin)
                        {
                            Font myFont = TheDataGrid.Font;
                            // The first column is printed in bold, which matches the bold
                            // measurement used for its width.
                            if (j == 0) myFont = new Font(TheDataGrid.Font, FontStyle.Bold);
                            g.DrawString(theRow[j].ToString().Replace("\n", " "),
                                myFont,
                                gridForeBrush,
                                newcolumnsize,
                                TheStringFormat);

                            // store position for bottom horizontal gridline
                            bottom = (int)newcolumnsize.Bottom;
                        }

                        leftmargin += columnwidth[j];
                    }

                    // Keep track of lines drawn
                    RowCount++;

                    // Is the next line past the end of the bottom margin?
                    if (nextlinepos > TopMargin + PageHeight)
                    {
                        // The row that crosses the bottom limit has already been drawn and
                        // counted, so it runs into the margin, and the next page starts with the
                        // following row. For example, TopMargin 100 and PageHeight 900 give a
                        // limit of 1000, so a row ending at 1012 stays on this page. The grid
                        // lines are drawn before the cursor reset because the vertical lines start
                        // at the cursor.
                        DrawHorizontalLines(g, lines);
                        DrawVerticalGridLines(g, gridLinePen, columnwidth, bottom);

                        // Reset next line position to the top margin.
                        nNextElementPosY = TopMargin;

                        // Done with the page, but not with the DataGrid!
                        return true;
                    }
                }

                // Reached when every remaining row fits on this page. The cursor stays where the
                // header ended.
                DrawHorizontalLines(g, lines);
                DrawVerticalGridLines(g, gridLinePen, columnwidth, bottom);

                // Done with no more lines to print -- we're done
                return false;
            }
            catch (Exception ex)
            {
                // Any drawing failure is shown to the user in a message box, and printing stops
                // because the method reports that no rows remain.
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Draws a full-width line at each recorded row bottom, unless the grid's line style is
        /// None.
        /// </summary>
        private void DrawHorizontalLines(Graphics g, ArrayList lines)
        {
            // Draws horizontal gridlines if switched on.
            Pen gridLinePen = new Pen(TheDataGrid.GridLineColor, 2);

            // Draw horizontal gridlines if switched on.
            if (TheDataGrid.GridLineStyle == DataGridLineStyle.None) return;

            for (int i = 0; i < lines.Count; i++)
            {
                g.DrawLine(gridLinePen, (float)LeftMargin, (float)lines[i], PageWidth + LeftMargin, (float)lines[i]);
            }
        }

        private void DrawVerticalGridLines(Graphics g, Pen TheLinePen, int[] columnwidth, int bottom)
        {
            // Draw vertical gridlines if switched on.
            if (TheDataGrid.GridLineStyle == DataGridLineStyle.None) return;

            for (int i = 0; i < TheTable.Columns.Count + 1; i++)
            {
                int tempint = 0;
                for (int k = 0; k < i; k++) tempint += columnwidth[Math.Min(k, i - 1)];
                // Each line runs from the cursor, which still marks the top of this page's rows,
                // down to the last cell bottom.
                g.DrawLine(TheLinePen, LeftMargin + tempint, nNextElementPosY, LeftMargin + tempint, bottom);
            }
        }
        #endregion

        /// <summary>
        /// Draws a 14-point Arial caption and a 6-point sub-caption at the cursor. Each line is its
        /// measured height plus 1 pixel tall, and a further 30-pixel gap follows. The method always
        /// returns true.
        /// </summary>
        public bool DrawCaptionText(Graphics g, string sCaption, string sSubCaption)
        {
            Font fontCaption = new Font(new FontFamily("Arial"), 14, FontStyle.Regular);
            Font fontSubCaption = new Font(new FontFamily("Arial"), 6, FontStyle.Regular);
            int rowheight = (int)g.MeasureString("T", fontCaption).Height + 1;
            System.Drawing.RectangleF TheRect = new RectangleF((float)LeftMargin, (float)nNextElementPosY, (float)PageWidth, (float)rowheight);

            StringFormat TheStringFormat = new StringFormat();
            TheStringFormat.Trimming = StringTrimming.EllipsisCharacter;
            TheStringFormat.FormatFlags = (StringFormatFlags.NoWrap | StringFormatFlags.LineLimit);

            g.DrawString(sCaption, fontCaption, Brushes.Black, TheRect, TheStringFormat);
            nNextElementPosY += rowheight;

            rowheight = (int)g.MeasureString("T", fontSubCaption).Height + 1;

            g.DrawString(sSubCaption, fontSubCaption, Brushes.Black, new RectangleF((float)LeftMargin, (float)nNextElementPosY, (float)PageWidth, (float)rowheight), TheStringFormat);
            nNextElementPosY += rowheight;

            nNextElementPosY += 30;


            return true;
        }

        /// <summary>
        /// Draws a single 6-point line at the cursor, then moves the cursor down by that line plus
        /// a 30-pixel gap. The method always returns true.
        /// </summary>
        public bool DrawNoRowsText(Graphics g, string sNoRowsText)
        {
            Font fontSubCaption = new Font(new FontFamily("Arial"), 6, FontStyle.Regular);

            StringFormat TheStringFormat = new StringFormat();
            TheStringFormat.Trimming = StringTrimming.EllipsisCharacter;
            TheStringFormat.FormatFlags = (StringFormatFlags.NoWrap | StringFormatFlags.LineLimit);

            int rowheight = (int)g.MeasureString("T", fontSubCaption).Height + 1;
            g.DrawString(sNoRowsText, fontSubCaption, Brushes.Black, new RectangleF((float)LeftMargin, (float)nNextElementPosY, (float)PageWidth, (float)rowheight), TheStringFormat);
            nNextElementPosY += rowheight;

            nNextElementPosY += 30;

            return true;
        }

        /// <summary>
        /// Draws the caption block, then one page of the grid, and returns whether rows remain.
        /// Because the caption is drawn on every call, it appears at the top of every page.
        /// </summary>
        public bool DrawIndex(System.Drawing.Graphics g, string sCaption, string sID)
        {
            DrawCaptionText(g, sCaption, sID);
            return DrawDataGrid(g);
        }

        /// <summary>
        /// Produces one page: the header at the cursor, then rows until the page fills. The caller
        /// keeps calling while this returns true.
        /// </summary>
        public bool DrawDataGrid(Graphics g)
        {
            // Each call draws one page,
            // until we are out of lines to print.
            try
            {
                // The header is drawn first so that DrawRows starts below it and the vertical
                // lines reach up to the header's bottom edge.
                DrawHeader(g);
                bool more = DrawRows(g);
                return more;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
                return false;
            }
        }
    }
}
