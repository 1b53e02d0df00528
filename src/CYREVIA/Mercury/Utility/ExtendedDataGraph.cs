/*
 * Draws a line chart with GDI+, either onto a WinForms PictureBox whenever it paints or into an
 * off-screen Bitmap returned by Export. Callers first configure both axes with ConfigXAxis and
 * ConfigYAxis, which build evenly spaced label values. They then add lines of X/Y pairs through
 * CreateLine and AddValueToLine, plus optional background regions. Render lays out the axis labels
 * and grid lines and records the pixel position of every label value in two dictionaries;
 * RenderBackRegion and RenderLine then place shapes by snapping each value to the first label at
 * or above it. DateTime values are handled as Ticks and all other values as Int64, and since
 * Render dereferences both axes they must be configured before the first paint or Export.
 */
#pragma warning disable 0162
#pragma warning disable 414
#pragma warning disable 219
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace CYREVIA.Mercury.Utility
{
	public class ExtendedDataGraph<T, U>
	{
		
		#region Private Fields
		
		/// <summary>
		/// Pixel X of each X label's vertical grid line, keyed by the label value in ticks or
		/// Int64. It is cleared and refilled on every Render and read by GetLowerLeftBlockCorner
		/// while that render runs. Equal label values (minimum equal to maximum) make the Add in
		/// Render throw on the duplicate key.
		/// </summary>
		private readonly Dictionary<long, int> gXBlockCoordinates = new Dictionary<long, int>();
		/// <summary>
		/// Pixel Y of each Y label's horizontal grid line, keyed the same way; the minimum label
		/// sits on the X axis and later labels rise toward the top.
		/// </summary>
		private readonly Dictionary<long, int> gYBlockCoordinates = new Dictionary<long, int>();
		
		/// <summary>
		/// Off-screen target for Export, sized once from the constructor argument or from the
		/// control when Canvas is assigned; a resize of the control does not resize it.
		/// </summary>
		private Bitmap gResultBitmap;
		/// <summary>
		/// Surface the private drawing methods draw on: the paint event's Graphics when rendering
		/// for the control, or a Graphics over gResultBitmap during Export. It keeps whichever was
		/// set last.
		/// </summary>
		private Graphics gMasterGraphics;
		private SolidBrush gTempBrush;
		
		private Pen _XAxisPen = new Pen(Color.Black, 2);
		private Pen _YAxisPen = new Pen(Color.Black, 2);
		private Pen _XAxisTrackLinePen = new Pen(Brushes.LightGray, 1);
		private Pen _YAxisTrackLinePen = new Pen(Color.FromArgb(197, 243, 197), 1);
		/// <summary>
		/// Graph-level border pen; RenderLine strokes each line with that line's own pens but takes
		/// this pen's color for bullets and label frames.
		/// </summary>
		private Pen _LineBorderPen = new Pen(Color.FromArgb(122, 168, 88), 4);
		private Pen _LinePen = new Pen(Color.FromArgb(190, 252, 242), 2);

		private PictureBox _Canvas;
		/// <summary>
		/// Margin in pixels kept on every side; Render clips all drawing to the rectangle inset by
		/// it.
		/// </summary>
		private byte _Padding = 16;
		/// <summary>
		/// Gap in pixels between axis labels and the axes; it is also added to the widest Y label
		/// when the origin is placed.
		/// </summary>
		private byte _LabelDistanceFromAxis = 4;
		private ExtendedDataGraphAxisOf<T> _XAxis;
		private ExtendedDataGraphAxisOf<U> _YAxis;
		private List<ExtendedDataGraphValueLine<T, U>> _Lines = new List<ExtendedDataGraphValueLine<T, U>>();
		private List<ExtendedDataGraphBackgroundRegion<T>> _BackgroundRegions = new List<ExtendedDataGraphBackgroundRegion<T>>();
		
		#endregion
		
		#region Public Properties
		
		public Pen XAxisPen
		{
			get
			{
				return _XAxisPen;
			}
			set
			{
				_XAxisPen = value;
			}
		}
		
		public Pen YAxisPen
		{
			get
			{
				return _YAxisPen;
			}
			set
			{
				_YAxisPen = value;
			}
		}
		
		public Pen XAxisTrackLinePen
		{
			get
			{
				return _XAxisTrackLinePen;
			}
			set
			{
				_XAxisTrackLinePen = value;
			}
		}
		
		public Pen YAxisTrackLinePen
		{
			get
			{
				return _YAxisTrackLinePen;
			}
			set
			{
				_YAxisTrackLinePen = value;
			}
		}
		
		public Pen LineBorderPen
		{
			get
			{
				return _LineBorderPen;
			}
			set
			{
				_LineBorderPen = value;
			}
		}
		
		public Pen LinePen
		{
			get
			{
				return _LinePen;
			}
			set
			{
				_LinePen = value;
			}
		}
		
		public PictureBox Canvas
		{
			get
			{
				return _Canvas;
			}
			set
			{
				// Detach from the previous control first so it stops triggering renders into this
				// graph.
				if (_Canvas != null)
				{
					_Canvas.Resize -= _Canvas_Resize;
					_Canvas.Paint -= _Canvas_Paint;
				}
				_Canvas = value;
				if (_Canvas != null)
				{
					// The export bitmap takes the control's size at the moment of assignment.
					gResultBitmap = new Bitmap(_Canvas.Width, _Canvas.Height);
					_Canvas.Resize += _Canvas_Resize;
					_Canvas.Paint += _Canvas_Paint;
				}
			}
		}
		
		public byte Padding
		{
			get
			{
				return _Padding;
			}
			set
			{
				_Padding = value;
			}
		}
		
		public byte LabelDistanceFromAxis
		{
			get
			{
				return _LabelDistanceFromAxis;
			}
			set
			{
				_LabelDistanceFromAxis = value;
			}
		}
		
		public ExtendedDataGraphAxisOf<T> XAxis
		{
			get
			{
				return _XAxis;
			}
		}
		
		public ExtendedDataGraphAxisOf<U> YAxis
		{
			get
			{
				return _YAxis;
			}
		}
		
		private List<ExtendedDataGraphValueLine<T, U>> Lines
		{
			get
			{
				return _Lines;
			}
			set
			{
				_Lines = value;
			}
		}
		
		public ExtendedDataGraphValueLine<T, U> LastLine
		{
			get
			{
				// Null until a line has been created.
				if (_Lines.Count > 0)
				{
					return _Lines[_Lines.Count - 1];
				}
				else
				{
					return null;
				}
			}
		}
		
		public List<ExtendedDataGraphBackgroundRegion<T>> BackgroundRegions
		{
			get
			{
				return _BackgroundRegions;
			}
		}
		
		#endregion

		#region Constructors

		/// <summary>
		/// Export-only graph: no control is attached, so drawing happens only through Export into
		/// this bitmap.
		/// </summary>
		public ExtendedDataGraph(Size pCanvasSize)
		{
			gResultBitmap = new Bitmap(pCanvasSize.Width, pCanvasSize.Height);
		}
		
		public ExtendedDataGraph(PictureBox pCanvas)
		{
			this.Canvas = pCanvas;
			// Invalidate only queues a repaint, so the axes can still be configured before the
			// paint actually runs; a null control throws here.
			pCanvas.Invalidate(); // -- Força a execução de _Canvas_Paint -- //
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Returns the widest Y label in pixels, measured on the current gMasterGraphics with the
		/// axis font, plus LabelDistanceFromAxis, or 0 when the axis has no labels. Render uses it
		/// to move the origin right so the labels fit.
		/// </summary>
		private int GetLongestStringWidth(ExtendedDataGraphAxisOf<U> pAxis)
		{
			int lMax = 0;
			int lTempLength = 0;
			foreach (string lText in pAxis.Labels)
			{
				lTempLength = Convert.ToInt32(gMasterGraphics.MeasureString(lText, pAxis.Font).Width) + _LabelDistanceFromAxis;
				if (lTempLength > lMax) lMax = lTempLength;
			}
			return lMax;
		}
		
		/// <summary>
		/// Snaps a value pair to grid positions. On each axis it scans LabelValues in ascending
		/// order and takes the first label at or above the value, returning that label's stored
		/// pixel coordinate and its value. Example: Y labels 0, 25, 50, 75, 100 and a Y of 60 give
		/// the label 75 and its line's Y. A value above the last label leaves that out value at -1
		/// and the coordinate at 0. The coordinate dictionaries must already be filled by the
		/// current Render.
		/// </summary>
		private void GetLowerLeftBlockCorner(T pXValue, U pYValue, out Point pLowerLeftPoint, out long pLowerLeftValueOnX, out long pLowerLeftValueOnY)
		{
			Point lPoint = new Point();
			pLowerLeftValueOnX = -1;
			pLowerLeftValueOnY = -1;
			long lYValue;
			
			for (int bPoint = 0; bPoint < this.YAxis.LabelValues.Count; bPoint++)
			{
				if (this.YAxis.InnerType == typeof(DateTime)) lYValue = Convert.ToDateTime(pYValue).Ticks;
				else lYValue = Convert.ToInt64(pYValue);
				if (this.YAxis.LabelValues[bPoint] >= lYValue)
				{
					lPoint.Y = Convert.ToInt32(gYBlockCoordinates[this.YAxis.LabelValues[bPoint]]);
					pLowerLeftValueOnY = this.YAxis.LabelValues[bPoint];
					break;
				}
			}
			for (int bPoint = 0; bPoint < this.XAxis.LabelValues.Count; bPoint++)
			{
				// In this loop the variable named lYValue holds the converted X value.
				if (this.XAxis.InnerType == typeof(DateTime)) lYValue = Convert.ToDateTime(pXValue).Ticks;
				else lYValue = Convert.ToInt64(pXValue);
				if (this.XAxis.LabelValues[bPoint] >= lYValue)
				{
					lPoint.X = Convert.ToInt32(gXBlockCoordinates[this.XAxis.LabelValues[bPoint]]);
					pLowerLeftValueOnX = this.XAxis.LabelValues[bPoint];
					break;
				}
			}
			pLowerLeftPoint = lPoint;
		}
		
		private void RenderBackRegion(ExtendedDataGraphBackgroundRegion<T> lRegion, PointF pOrigin)
		{
			Point lLowerLeftPoint;
			Point lTopRightPoint;
			Rectangle lRectangle;
			
			long lStartValueOnXAxis = 0;
			long lStartValueOnYAxis = 0;

			// The maximum Y snaps to the top grid line and the region start to its X label, which
			// gives the rectangle's upper-left corner.
			GetLowerLeftBlockCorner(lRegion.StartValue, YAxis.MaxValue, out lLowerLeftPoint, out lStartValueOnXAxis, out lStartValueOnYAxis);
			// The minimum Y snaps to the X axis and the region end to its X label, which gives the
			// lower-right corner. Example: X labels 0, 10, 20 and a region from 5 to 15 fill from
			// the 10 line to the 20 line across the full height between the top label and the
			// axis.
			GetLowerLeftBlockCorner(lRegion.EndValue, YAxis.MinValue, out lTopRightPoint, out lStartValueOnXAxis, out lStartValueOnYAxis);

			lRectangle = new Rectangle(lLowerLeftPoint.X, lLowerLeftPoint.Y, lTopRightPoint.X - lLowerLeftPoint.X, lTopRightPoint.Y - lLowerLeftPoint.Y);
			gMasterGraphics.FillRectangle(new SolidBrush(lRegion.BackgroundColor), lRectangle);
		}
		
		/// <summary>
		/// Converts each value pair of a line to a pixel point, joins the points with a cardinal
		/// curve stroked twice, then draws optional bullets and value labels at each point.
		/// </summary>
		private void RenderLine(ExtendedDataGraphValueLine<T, U> pLine, PointF pOrigin)
		{
			PointF lPoint;
			Point lLowerLeftPoint = new Point();
			long lValueOnXAxis = 0;
			long lValueOnYAxis = 0;
			
			float lMarkDistanceOnX;
			float lMarkDistanceOnY;
			
			string lFormatString;
			string lCurrentText;
			Brush lFontBrush;
			
			GraphicsPath lPath = new GraphicsPath();
			List<PointF> lPoints = new List<PointF>();
			List<string> lLabels = new List<string>();
			RectangleF lLabelTextRectangle;
			SizeF lLabelTextSize;
			StringFormat lLabelStringFormat = new StringFormat();
			lLabelStringFormat.Alignment = StringAlignment.Center;
			lLabelStringFormat.LineAlignment = StringAlignment.Center;
			
			// -- Prepara o formato da string -- //
			if (pLine.DrawXValueLabel == true && pLine.DrawYValueLabel == true) lFormatString = "[{0}],[{1}]";
			else lFormatString = "{0}";
			
			int bPoint;
			long lPreparedX;
			long lPreparedY;		
			// Pixels per axis unit are derived next from the clip size. On X, the width left after
			// the origin and two paddings is divided by the tick span for DateTime or by MaxValue
			// for other types. For example, a 368-pixel clip, origin X 60 and padding 16 leave 276
			// pixels, so a MaxValue of 100 gives 2.76 pixels per unit.
			float lAxisYHeight = this.gMasterGraphics.ClipBounds.Height - pOrigin.Y;
			
			// -- Calcula o deslocamento de pixels que cada marca valerá (em X e em Y) -- //
			if (this.XAxis.InnerType == typeof(DateTime)) lMarkDistanceOnX = Convert.ToSingle((this.gMasterGraphics.ClipBounds.Width - pOrigin.X - this._Padding * 2) / Convert.ToDouble(Convert.ToDateTime(this.XAxis.MaxValue).Ticks - Convert.ToDateTime(this.XAxis.MinValue).Ticks));
			else lMarkDistanceOnX = Convert.ToSingle((this.gMasterGraphics.ClipBounds.Width - pOrigin.X - this._Padding * 2) / Convert.ToDouble(this.XAxis.MaxValue));
			
			// ClipBounds.Height minus lAxisYHeight equals pOrigin.Y, so the Y scale spreads
			// pOrigin.Y minus two paddings over the tick span (DateTime) or over MaxValue (other
			// types).
			if (this.YAxis.InnerType == typeof(DateTime)) lMarkDistanceOnY = Convert.ToSingle((this.gMasterGraphics.ClipBounds.Height - lAxisYHeight - this._Padding * 2) / Convert.ToDouble(Convert.ToDateTime(this.YAxis.MaxValue).Ticks - Convert.ToDateTime(this.YAxis.MinValue).Ticks));
			else lMarkDistanceOnY = Convert.ToSingle((this.gMasterGraphics.ClipBounds.Height - lAxisYHeight - this._Padding * 2) / Convert.ToDouble(this.YAxis.MaxValue));

			// -- Para cada valor X e Y na linha, cria uma ponto na tela e um label correspondente -- //
			lFontBrush = new SolidBrush(pLine.DrawXValueLabel ? this.XAxis.ForeColor : this.YAxis.ForeColor); // Label em X tem prioridade
			foreach (ExtendedDataGraphValuePair<T, U> lValuePair in pLine.Values)
			{
				// Snaps the pair to the label at or above it on each axis; the point is then
				// offset from that label's pixel by the remaining distance times the scale.
				this.GetLowerLeftBlockCorner(lValuePair.XValue, lValuePair.YValue, out lLowerLeftPoint, out lValueOnXAxis, out lValueOnYAxis);
				if (XAxis.InnerType == typeof(DateTime)) lPreparedX = Convert.ToDateTime(lValuePair.XValue).Ticks;
				else lPreparedX = Convert.ToInt64(lValuePair.XValue);
				if (YAxis.InnerType == typeof(DateTime)) lPreparedY = Convert.ToDateTime(lValuePair.YValue).Ticks;
				else lPreparedY = Convert.ToInt64(lValuePair.YValue);
				// Within the axis range a value never exceeds its snapped label, so the offset
				// moves X left and Y down, since screen Y grows downward. Example: Y labels 0, 25,
				// 50, 75, 100 and a Y of 60 start at the 75 line and move 15 times
				// lMarkDistanceOnY pixels down.
				lPoint = new PointF(Convert.ToSingle(lLowerLeftPoint.X + (lPreparedX - lValueOnXAxis) * lMarkDistanceOnX), Convert.ToSingle(lLowerLeftPoint.Y - (lPreparedY - lValueOnYAxis) * lMarkDistanceOnY));
				lPoints.Add(lPoint);

				// -- Prepara o label que será adicionado no ponto -- //
				if (pLine.DrawXValueLabel == true && pLine.DrawYValueLabel == true)
				{
					lCurrentText = string.Format(lFormatString, lValuePair.XValue, lValuePair.YValue);
				}
				else if (pLine.DrawXValueLabel == true)
				{
					lCurrentText = string.Format(lFormatString, lValuePair.XValue);
				}
				else if (pLine.DrawYValueLabel == true)
				{
					lCurrentText = string.Format(lFormatString, lValuePair.YValue);
				}
				else
				{
					lCurrentText = string.Empty;
				}
				// One label is added per point, empty when neither flag is set, so lLabels stays
				// aligned with lPoints by index.
				lLabels.Add(lCurrentText);
			}
			
			// -- Cria as curvas entre os pontos -- //
			gMasterGraphics.SmoothingMode = SmoothingMode.AntiAlias;
			// AddCurve needs at least two points; with a single point the path stays empty and
			// only its bullet and label appear. A tension of 0.1 keeps the segments close to
			// straight.
			if (lPoints.Count >= 2) lPath.AddCurve(lPoints.ToArray(), 0.1f);
			
			// The wider border pen is drawn first and the inner pen over it, so the line shows an
			// outline.
			gMasterGraphics.DrawPath(pLine.LineBorderPen, lPath);
			gMasterGraphics.DrawPath(pLine.LinePen, lPath);

			// -- Escreve os labels dos valores X e Y nos pontos -- //
			for (bPoint = 0; bPoint < lPoints.Count; bPoint++)
			{
				// Bullet color comes from the graph's LineBorderPen, not from the line's own pen.
				SolidBrush lTempBrush = new SolidBrush(this._LineBorderPen.Color);
				
				// -- Pontos -- //
				if (pLine.DrawValueBullet) gMasterGraphics.FillEllipse(lTempBrush, lPoints[bPoint].X - 3, lPoints[bPoint].Y - 3, 6, 6);
				
				// -- Prepara a marcação (label) -- //
				if (pLine.DrawXValueLabel == true || pLine.DrawYValueLabel == true)
				{
					// Measured with the X font when X labels are on and the Y font otherwise,
					// matching the font DrawString uses below.
					lLabelTextSize = gMasterGraphics.MeasureString(lLabels[bPoint], pLine.DrawXValueLabel ? this.XAxis.Font : this.YAxis.Font);
					// The box starts 2 pixels right of and below the point and is 4 pixels larger
					// than the text in each direction.
					lLabelTextRectangle = new RectangleF(lPoints[bPoint].X + 2, lPoints[bPoint].Y + 2, lLabelTextSize.Width + 4, lLabelTextSize.Height + 4);

					// -- Escreve a marcação (label) no gráfico -- //
					lTempBrush = new SolidBrush(Color.FromArgb(200, Color.White));
					gMasterGraphics.FillRectangle(lTempBrush, lLabelTextRectangle);

					// Antialiasing is turned off for a crisp 1-pixel frame, then back on for the
					// text.
					gMasterGraphics.SmoothingMode = SmoothingMode.None;
					gMasterGraphics.DrawRectangle(new Pen(_LineBorderPen.Color, 1), lLabelTextRectangle.X, lLabelTextRectangle.Y, lLabelTextRectangle.Width, lLabelTextRectangle.Height);
					gMasterGraphics.SmoothingMode = SmoothingMode.AntiAlias;
					gMasterGraphics.DrawString(lLabels[bPoint], pLine.DrawXValueLabel ? this.XAxis.Font : this.YAxis.Font, lFontBrush, lLabelTextRectangle, lLabelStringFormat);
				}
			}
		}
		
		/// <summary>
		/// With pFromCanvas it uses the Graphics set by the paint handler and the control's size;
		/// otherwise it creates a Graphics over gResultBitmap. Layout first computes the origin
		/// from label sizes, then builds label rectangles and grid lines into lists while filling
		/// the coordinate dictionaries. Only after that does it draw regions, labels with grid
		/// lines, axes and value lines, in that order.
		/// </summary>
		private void Render(bool pFromCanvas)
		{
			if (gResultBitmap != null)
			{
				int lDrawingWidth;
				int lDrawingHeight;
				
				Point lOrigin;
				Point lXAxisEnd;
				Point lTempLineEnd;
				Point lTempLineStart;
				int lLabelStepY;
				RectangleF lLabelRect;
				
				StringFormat lYLabelFormat = new StringFormat();
				StringFormat lXLabelFormat = new StringFormat();
				List<string> lLabelsY = new List<string>();
				List<RectangleF> lLabelCoordY = new List<RectangleF>();
				List<Point> lLabelLinesStartY = new List<Point>();
				List<Point> lLabelLinesEndY = new List<Point>();
				
				List<string> lLabelsX = new List<string>();
				List<RectangleF> lLabelCoordX = new List<RectangleF>();
				List<Point> lLabelLinesStartX = new List<Point>();
				List<Point> lLabelLinesEndX = new List<Point>();
				

				lYLabelFormat.Alignment = StringAlignment.Far;
				lYLabelFormat.LineAlignment = StringAlignment.Center;
				lXLabelFormat.Alignment = StringAlignment.Near;
				lXLabelFormat.LineAlignment = StringAlignment.Near;
				
				// The dictionaries are rebuilt on each render; keys left from a previous render
				// would make Add throw.
				gYBlockCoordinates.Clear();
				gXBlockCoordinates.Clear();
				
				if (pFromCanvas)
				{
					lDrawingWidth = this._Canvas.Width;
					lDrawingHeight = this._Canvas.Height;
				}
				else
				{
					gMasterGraphics = Graphics.FromImage(this.gResultBitmap);
					lDrawingWidth = this.gResultBitmap.Width;
					lDrawingHeight = this.gResultBitmap.Height;
				}
				
				// White fill over the whole surface, padding included, before the clip is set.
				gMasterGraphics.FillRectangle(Brushes.White, new Rectangle(0, 0, lDrawingWidth, lDrawingHeight));
				
				// Clip inset by Padding; its ClipBounds drive the step sizes below and the scales
				// in RenderLine.
				gMasterGraphics.Clip = new Region(new Rectangle(new Point(_Padding, _Padding), new Size(lDrawingWidth - 2 * _Padding, lDrawingHeight - 2 * _Padding)));
				
				//-- Calcula a origem do eixo de referência do gráfico --//
				lOrigin = new Point(_Padding + _LabelDistanceFromAxis + this.GetLongestStringWidth(this.YAxis), lDrawingHeight - (_Padding + _LabelDistanceFromAxis + Convert.ToInt32(this.XAxis.Font.SizeInPoints * 2)));
				
				//-- Calcula a posição da ordenada (linha vertical) --//
				lTempLineStart = new Point(lOrigin.X, _Padding);
				
				//-- Calcula a posição da abcissa (linha horizontal) --//
				lXAxisEnd = new Point(lDrawingWidth - _Padding, lOrigin.Y);
				
				//-- Calcula as marcações de placement do eixo Y (vertical) --//
				lLabelStepY = Convert.ToInt32(this.gMasterGraphics.ClipBounds.Height / this.YAxis.Labels.Count - 1f);
				for (int bLabel = 0; bLabel < this.YAxis.Labels.Count; bLabel++)
				{
					// The label rectangle starts half a step above the grid line, so the
					// right-aligned, vertically centred text sits on that line.
					lTempLineEnd = new Point(_Padding, lOrigin.Y - bLabel * lLabelStepY - lLabelStepY / 2);
					lLabelRect = new RectangleF(Convert.ToSingle(lTempLineEnd.X), Convert.ToSingle(lTempLineEnd.Y), Convert.ToSingle(lOrigin.X - _Padding - _LabelDistanceFromAxis), lLabelStepY - 1f);
					lLabelsY.Add(YAxis.Labels[bLabel]);
					lLabelCoordY.Add(lLabelRect);
					
					//* -- Labels de marcação no eixo Y (Vertical) -- *//
					lTempLineEnd = new Point(lOrigin.X, lTempLineEnd.Y + lLabelStepY / 2);
					// The grid line runs from the Y axis to the right padding at origin Y minus
					// bLabel steps.
					Point lTempLineEnd2 = new Point(lDrawingWidth - _Padding, lTempLineEnd.Y);
					lLabelLinesStartY.Add(lTempLineEnd);
					lLabelLinesEndY.Add(lTempLineEnd2);
					
					// Maps the label value to its pixel Y; the minimum label (index 0) lands on
					// the X axis.
					this.gYBlockCoordinates.Add(this.YAxis.LabelValues[bLabel], lTempLineEnd.Y);
				}
				
				//-- Calcula as marcações de placement do eixo X (horizontal) --//
				lLabelStepY = Convert.ToInt32((this.gMasterGraphics.ClipBounds.Width - lOrigin.X) / this.XAxis.Labels.Count);
				for (int bLabel = 0; bLabel < this.XAxis.Labels.Count; bLabel++)
				{
					// X labels start at the origin and sit below the axis by
					// LabelDistanceFromAxis, so the first X grid line coincides with the Y axis.
					lTempLineEnd = new Point(lOrigin.X + bLabel * lLabelStepY, lOrigin.Y + _LabelDistanceFromAxis);
					lLabelRect = new RectangleF(Convert.ToSingle(lTempLineEnd.X), Convert.ToSingle(lTempLineEnd.Y), lLabelStepY - 1f, Convert.ToSingle(this.XAxis.Font.SizeInPoints + 4));
					lLabelsX.Add(XAxis.Labels[bLabel]);
					lLabelCoordX.Add(lLabelRect);
					
					//* -- Labels de marcação no eixo X (Horizontal) -- *//
					lTempLineEnd = new Point(lTempLineEnd.X, lOrigin.Y);
					Point lTempLineEnd2 = new Point(lTempLineEnd.X, _Padding);
					lLabelLinesStartX.Add(lTempLineEnd);
					lLabelLinesEndX.Add(lTempLineEnd2);
					
					// Maps the label value to its pixel X.
					this.gXBlockCoordinates.Add(this.XAxis.LabelValues[bLabel], lTempLineEnd.X);
				}
				
				//-- Desenha os background blocks --//
				foreach (ExtendedDataGraphBackgroundRegion<T> lBackRegion in this.BackgroundRegions)
				{
					// Regions are filled before labels and grid lines, so those are drawn over
					// them.
					this.RenderBackRegion(lBackRegion, lOrigin);
				}
				
				//-- Desenha os labels --//
				gTempBrush = new SolidBrush(this.YAxis.ForeColor);
				for (int bLabel = 0; bLabel < lLabelsY.Count; bLabel++)
				{
					this.gMasterGraphics.DrawString(lLabelsY[bLabel], YAxis.Font, gTempBrush, lLabelCoordY[bLabel], lYLabelFormat);
					this.gMasterGraphics.DrawLine(this._YAxisTrackLinePen, lLabelLinesStartY[bLabel], lLabelLinesEndY[bLabel]);
				}
				gTempBrush = new SolidBrush(this.XAxis.ForeColor);
				for (int bLabel = 0; bLabel < lLabelsX.Count; bLabel++)
				{
					// With ShowOnly, only the first and last X labels are written; grid lines are
					// still drawn for every label.
					if (this.XAxis.ShowOnly)
					{
						if (bLabel == 0 || bLabel == lLabelsX.Count - 1)
						{
							this.gMasterGraphics.DrawString(lLabelsX[bLabel], XAxis.Font, gTempBrush, lLabelCoordX[bLabel], lXLabelFormat);
						}
					}
					else
					{
						this.gMasterGraphics.DrawString(lLabelsX[bLabel], XAxis.Font, gTempBrush, lLabelCoordX[bLabel], lXLabelFormat);
					}
					this.gMasterGraphics.DrawLine(this._XAxisTrackLinePen, lLabelLinesStartX[bLabel], lLabelLinesEndX[bLabel]);
				}
				
				//-- Desenha o eixo X (Horizontal) --//
				this.gMasterGraphics.DrawLine(this._XAxisPen, lOrigin, lXAxisEnd);
				
				//-- Desenha o eixo Y (Vertical) --//
				this.gMasterGraphics.DrawLine(this._YAxisPen, lOrigin, lTempLineStart);
				
				//-- Desenha as linhas com os valores atribuídos --//
				foreach (ExtendedDataGraphValueLine<T, U> lLine in this.Lines)
				{
					// Lines are drawn last, over grid lines and axes, in creation order.
					this.RenderLine(lLine, lOrigin);
				}
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Replaces the X axis. It first raises pLabelCount until the span between minimum and
		/// maximum divides evenly by pLabelCount minus one, so the axis constructor accepts it, and
		/// the result can therefore hold more labels than asked. Example: 0 to 100 with 4 labels
		/// fails 100 % 3 and passes 100 % 4, giving labels 0, 25, 50, 75, 100. A pLabelCount of 1
		/// throws DivideByZeroException in the loop, and the font is reset on each call.
		/// </summary>
		public void ConfigXAxis(T pMinValue, T pMaxValue, int pLabelCount)
		{
			long lActualMin;
			long lActualMax;
			
			if (typeof(T) == typeof(DateTime))
			{
				lActualMin = Convert.ToDateTime(pMinValue).Ticks;
				lActualMax = Convert.ToDateTime(pMaxValue).Ticks;
			}
			else
			{
				lActualMin = Convert.ToInt64(pMinValue);
				lActualMax = Convert.ToInt64(pMaxValue);
			}
			long lValueDifference = lActualMax - lActualMin;

			while (lValueDifference % (pLabelCount - 1) != 0L) pLabelCount++;
			
			this._XAxis = new ExtendedDataGraphAxisOf<T>(pMinValue, pMaxValue, pLabelCount);
			this._XAxis.Font = new Font("Trebuchet MS", 8.5f);
		}
		
		/// <summary>
		/// Uses the same label-count search as ConfigXAxis, applied to the Y axis type U.
		/// </summary>
		public void ConfigYAxis(U pMinValue, U pMaxValue, int pLabelCount)
		{
			long lActualMin;
			long lActualMax;
			
			if (typeof(U) == typeof(DateTime))
			{
				lActualMin = Convert.ToDateTime(pMinValue).Ticks;
				lActualMax = Convert.ToDateTime(pMaxValue).Ticks;
			}
			else
			{
				lActualMin = Convert.ToInt64(pMinValue);
				lActualMax = Convert.ToInt64(pMaxValue);
			}
			long lValueDifference = lActualMax - lActualMin;
			
			while (lValueDifference % (pLabelCount - 1) != 0L) pLabelCount++;

			this._YAxis = new ExtendedDataGraphAxisOf<U>(pMinValue, pMaxValue, pLabelCount);
			this._YAxis.Font = new Font("Trebuchet MS", 8.5f);
		}
		
		public ExtendedDataGraphValueLine<T, U> CreateLine()
		{
			ExtendedDataGraphValueLine<T, U> lLine = new ExtendedDataGraphValueLine<T, U>();
			// The new line is appended last, so the index-less AddValueToLine targets it until
			// another line is created.
			this._Lines.Add(lLine);
			return lLine;
		}
		
		public void AddValueToLine(T pXValue, U pYValue)
		{
			// Targets the most recently created line; with no lines the index is -1 and the list
			// indexer throws.
			this.AddValueToLine(this._Lines.Count - 1, pXValue, pYValue);
		}
		
		public void AddValueToLine(int pLineIndex, T pXValue, U pYValue)
		{
			this._Lines[pLineIndex].Values.Add(new ExtendedDataGraphValuePair<T, U>(pXValue, pYValue));
		}
		
		/// <summary>
		/// Each call redraws into the same bitmap and returns that instance, so a bitmap obtained
		/// earlier changes too. It also leaves gMasterGraphics pointing at the bitmap until the
		/// next paint.
		/// </summary>
		public Bitmap Export()
		{
			this.Render(false);
			return this.gResultBitmap;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Repaints so the layout is recomputed from the new control size; gResultBitmap keeps its
		/// original size.
		/// </summary>
		private void _Canvas_Resize(object sender, EventArgs e)
		{
			_Canvas.Invalidate(); // -- Força a execução de _Canvas_Paint -- //
		}
		
		private void _Canvas_Paint(object sender, PaintEventArgs e)
		{
			// e.Graphics is only valid during this event, so the whole render must finish inside
			// it.
			this.gMasterGraphics = e.Graphics;
			this.Render(true);
		}

		#endregion
	}
	
	/// <summary>
	/// Holds an axis's minimum, maximum and label count. CalcValues turns them into LabelValues
	/// (the minimum plus equal steps, in ticks for DateTime or Int64 otherwise) and matching text
	/// Labels. Only the constructor and the DateFormatString setter recompute; setting MinValue,
	/// MaxValue or LabelCount afterwards leaves Labels and LabelValues as they were.
	/// </summary>
	public class ExtendedDataGraphAxisOf<T>
	{
		#region Private Fields
		
		private T _MinValue;
		private T _MaxValue;
		private int _LabelCount;
		private bool _showOnly = false;
		private Font _Font;
		private Color _ForeColor = SystemColors.ControlText;
		private float _ValueOfEachMark;
		private List<string> _Labels = new List<string>();
		private List<long> _LabelValues = new List<long>();
		private string _DateFormatString = "dd/MM/yyyy";
		
		#endregion
		
		#region Public Properties
		
		public T MinValue
		{
			get
			{
				return this._MinValue;
			}
			set
			{
				this._MinValue = value;
			}
		}
		
		public T MaxValue
		{
			get
			{
				return this._MaxValue;
			}
			set
			{
				this._MaxValue = value;
			}
		}
		
		public int LabelCount
		{
			get
			{
				return this._LabelCount;
			}
			set
			{
				this._LabelCount = value;
			}
		}
		
		public bool ShowOnly
		{
			get
			{
				return _showOnly;
			}
			set
			{
				_showOnly = value;
			}
		}
		
		/// <summary>
		/// The graph compares this with DateTime to choose between Ticks and Int64 conversion.
		/// </summary>
		public Type InnerType
		{
			get
			{
				return typeof(T);
			}
		}
		
		public Font Font
		{
			get
			{
				return this._Font;
			}
			set
			{
				this._Font = value;
			}
		}
		
		public Color ForeColor
		{
			get
			{
				return this._ForeColor;
			}
			set
			{
				this._ForeColor = value;
			}
		}
		
		public float ValueOfEachMark
		{
			get
			{
				return this._ValueOfEachMark;
			}
		}
		
		public List<string> Labels
		{
			get
			{
				return this._Labels;
			}
		}
		
		public List<long> LabelValues
		{
			get
			{
				return this._LabelValues;
			}
			set
			{
				this._LabelValues = value;
			}
		}
		
		public string DateFormatString
		{
			get
			{
				return this._DateFormatString;
			}
			set
			{
				this._DateFormatString = value;
				this.CalcValues();
			}
		}
		
		#endregion

		#region Constructors

		public ExtendedDataGraphAxisOf(T pMinValue, T pMaxValue, int pLabelCount)
		{
			this._MinValue = pMinValue;
			this._MaxValue = pMaxValue;
			this.LabelCount = pLabelCount;
			this.CalcValues();
		}

		#endregion

		#region Private Methods

		private void CalcValues()
		{
			// Both lists are cleared first, so a recalculation replaces them rather than
			// appending.
			this.Labels.Clear();
			this.LabelValues.Clear();
			long lTempMinValue;
			long lTempMaxValue;
			
			if (typeof(T) == typeof(DateTime))
			{
				lTempMinValue = Convert.ToDateTime(this._MinValue).Ticks;
				lTempMaxValue = Convert.ToDateTime(this._MaxValue).Ticks;
			}
			else
			{
				lTempMinValue = Convert.ToInt64(this._MinValue);
				lTempMaxValue = Convert.ToInt64(this._MaxValue);
			}
			long lValueDifference = lTempMaxValue - lTempMinValue;
			// The span must divide evenly or this throws. A LabelCount of 1 divides by zero.
			if (lValueDifference % (this._LabelCount - 1) != 0)
			{
			  throw new Exception(string.Format("A diferença entre o menor [{0}] e o maior [{1}] valor deve ser divisível pela quantidade de labels [{3}] menos 1", this._MinValue, this._MaxValue, lValueDifference, this._LabelCount));
			}

			// Step between labels. For example, a span of 100 and 5 labels give 25, and values 0,
			// 25, 50, 75, 100 from a minimum of 0.
			long lAddition = Convert.ToInt64(lValueDifference / (this._LabelCount - 1));
			for (int lLabel = 0; lLabel < this._LabelCount; lLabel++)
			{
				this.LabelValues.Add(lTempMinValue + lLabel * lAddition);
				// DateTime labels use DateFormatString; other types print the Int64 value.
				this.Labels.Add(typeof(T) == typeof(DateTime) ? new DateTime(this.LabelValues[lLabel]).ToString(this._DateFormatString) : this.LabelValues[lLabel].ToString());
			}
			// Label intervals per unit, e.g. 4 / 100 = 0.04. A zero span passes the check above
			// and makes this float division give infinity.
			this._ValueOfEachMark = (float) (this._LabelCount - 1) / lValueDifference;
		}

		#endregion
		
	}
	
	/// <summary>
	/// X/Y pair stored in a line's Values; the graph converts each part to Ticks or Int64 when
	/// placing it.
	/// </summary>
	public class ExtendedDataGraphValuePair<T, U>
	{
		#region Private Fields
		
		private T _XValue;
		private U _YValue;
		
		#endregion
		
		#region Public Properties

		public T XValue
		{
			get
			{
				return this._XValue;
			}
			set
			{
				this._XValue = value;
			}
		}
		
		public U YValue
		{
			get
			{
				return this._YValue;
			}
			set
			{
				this._YValue = value;
			}
		}
		
		#endregion

		#region Constructors

		public ExtendedDataGraphValuePair()
		{
		}
		
		public ExtendedDataGraphValuePair(T pXValue, U pYValue)
		{
			this._XValue = pXValue;
			this._YValue = pYValue;
		}

		#endregion
	}
	
	/// <summary>
	/// A line's value pairs and drawing options. By default only Y values are labelled and no
	/// bullets are drawn, and the line's own pens stroke its curve.
	/// </summary>
	public class ExtendedDataGraphValueLine<T, U>
	{
		#region Private Fields

		private Color _ForeColor;
		
		private bool _DrawXValueLabel = false;
		private bool _DrawYValueLabel = true;
		private bool _DrawValueBullet = false;
		
		private Pen _LineBorderPen = new Pen(Color.FromArgb(122, 168, 88), 4);
		private Pen _LinePen = new Pen(Color.FromArgb(190, 252, 242), 2);
		
		private List<ExtendedDataGraphValuePair<T, U>> _Values = new List<ExtendedDataGraphValuePair<T, U>>();

		#endregion

		#region Public Properties

		public Color ForeColor
		{
			get
			{
				return _ForeColor;
			}
			set
			{
				_ForeColor = value;
			}
		}
		
		public bool DrawXValueLabel
		{
			get
			{
				return this._DrawXValueLabel;
			}
			set
			{
				this._DrawXValueLabel = value;
			}
		}
		
		public bool DrawYValueLabel
		{
			get
			{
				return this._DrawYValueLabel;
			}
			set
			{
				this._DrawYValueLabel = value;
			}
		}
		
		public bool DrawValueBullet
		{
			get
			{
				return _DrawValueBullet;
			}
			set
			{
				_DrawValueBullet = value;
			}
		}
		
		public Pen LineBorderPen
		{
			get
			{
				return _LineBorderPen;
			}
			set
			{
				_LineBorderPen = value;
			}
		}
		
		public Pen LinePen
		{
			get
			{
				return _LinePen;
			}
			set
			{
				_LinePen = value;
			}
		}
		
		public List<ExtendedDataGraphValuePair<T, U>> Values
		{
			get
			{
				return this._Values;
			}
			set
			{
				this._Values = value;
			}
		}
		
		#endregion
	}
	
	/// <summary>
	/// RenderBackRegion fills BackgroundColor between StartValue and EndValue, each snapped to the
	/// X label at or above it, over the full plot height.
	/// </summary>
	public class ExtendedDataGraphBackgroundRegion<T>
	{
		#region Private Fields
		
		private string _Text;
		private T _StartValue;
		private T _EndValue;
		private Color _BackgroundColor;
		private byte _Padding = 8;
		
		#endregion

		#region Public Properties

		public string Text
		{
			get
			{
				return this._Text;
			}
			set
			{
				this._Text = value;
			}
		}
		
		public T StartValue
		{
			get
			{
				return this._StartValue;
			}
			set
			{
				this._StartValue = value;
			}
		}
		
		public T EndValue
		{
			get
			{
				return this._EndValue;
			}
			set
			{
				this._EndValue = value;
			}
		}
		
		public Color BackgroundColor
		{
			get
			{
				return this._BackgroundColor;
			}
			set
			{
				this._BackgroundColor = value;
			}
		}
		
		public byte Padding
		{
			get
			{
				return this._Padding;
			}
			set
			{
				this._Padding = value;
			}
		}

		#endregion

	}
}
