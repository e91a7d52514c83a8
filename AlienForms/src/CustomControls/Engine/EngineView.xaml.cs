/*
 * Shows engine analysis as a grid with one row per line, each row holding three labels: line
 * number, evaluation and move text. SetNumLines grows or shrinks the grid rows and three parallel
 * label lists, so it must run before Update or UpdateAll can fill anything. Update writes one row
 * from an analysis result, or clears every row when given -1, and UpdateAll feeds an array into it
 * by index.
 */
using SolroRen.Chess.Engines;
using AlienForms.Graphics.Themes;
using AlienForms.Graphics.Resolution;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

namespace AlienForms.CustomControls.Engine
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EngineView : ContentView
    {
        /// <summary>
        /// These three lists stay parallel: index i in each holds the label for grid row i, in
        /// columns 0, 1 and 2.
        /// </summary>
        readonly List<Label> lblLineIDs = new List<Label>();
        readonly List<Label> lblEvals = new List<Label>();
        readonly List<Label> lblLines = new List<Label>();

        /// <summary>
        /// Row count from the last SetNumLines call; the clearing branch of Update loops up to it.
        /// </summary>
        int _numLines;

        public EngineView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Removal runs from the last row downward, so each RemoveAt takes the current tail; going
        /// from 5 to 3 removes row 4, then row 3, and the add loop then does nothing.
        /// </summary>
        public void SetNumLines(int newLines)
        {
            //ok, check if we need some labels removed
            for (var i = grLines.RowDefinitions.Count - 1; i >= newLines; i--)
            {
                //remove label
                grLines.Children.Remove(lblLineIDs[i]);
                grLines.Children.Remove(lblEvals[i]);
                grLines.Children.Remove(lblLines[i]);

                lblEvals.RemoveAt(i);
                lblLineIDs.RemoveAt(i);
                lblLines.RemoveAt(i);
                grLines.RowDefinitions.RemoveAt(i);
            }

            //check if new labels need to be added
            for (var i = grLines.RowDefinitions.Count; i < newLines; i++)
            {
                //dynamically create a new label at row i
                grLines.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // The number label is 1-based, so row 0 shows "1.".
                lblLineIDs.Add(CreateLabel(i, 0, $"{i + 1}."));
                lblEvals.Add(CreateLabel(i, 1));
                lblLines.Add(CreateLabel(i, 2));

                grLines.Children.Add(lblLineIDs[i]);
                grLines.Children.Add(lblEvals[i]);
                grLines.Children.Add(lblLines[i]);
            }

            _numLines = newLines;
        }

        public void Update(int pv, DefaultEngineAnalysisInfo ai)
        {
            // A pv of -1 clears every row instead of updating one.
            if (pv == -1)
            {
                for (var i = 0; i < _numLines; i++)
                {
                    lblEvals[i].Text = "";
                    lblLineIDs[i].Text = "";
                    lblLines[i].Text = "";
                }
                return;
            }

            // A line index beyond the created rows is ignored, as is a null result below.
            if (pv >= lblEvals.Count) return;

            if (ai == null) return;

            lblLineIDs[pv].Text = $"{pv + 1}.";
            lblEvals[pv].Text = ai.EvaluationString;

            lblLines[pv].Text = ai.TranslatedLine;
        }

        /// <summary>
        /// Entries past the row count are dropped by Update's bound check, and null entries leave
        /// their row unchanged.
        /// </summary>
        public void UpdateAll(DefaultEngineAnalysisInfo[] allLines)
        {
            for (var i = 0; i < allLines.Length; i++)
            {
                Update(i, allLines[i]);
            }
        }

        /// <summary>
        /// Places the label in its grid cell, uses the theme colour and disables wrapping so long
        /// lines stay on one row.
        /// </summary>
        private Label CreateLabel(int row, int column, string text = null)
        {
            var lbl = new Label();

            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, column);

            lbl.TextColor = AppTheme.OnBackground;
            lbl.Text = text;

            lbl.LineBreakMode = LineBreakMode.NoWrap;

            return lbl;
        }
    }
}
