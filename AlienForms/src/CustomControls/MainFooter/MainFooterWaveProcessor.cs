/*
 * Keeps wave outlines in unit-square coordinates and moves them by a random walk. Each wave has a
 * corner at each bottom edge and evenly spaced points across the width, all starting at the middle
 * of the Y range. Process shifts each wave's points by one random step, alternating sign so the
 * outline bends. GetWave hands out copies.
 */
using SkiaSharp;
using System;

namespace AlienForms.CustomControls.MainFooter
{
    class MainFooterWaveProcessor
    {
        private readonly float _waveMin;
        private readonly float _waveMax;
        private readonly SKPoint[][] _waves;
        private readonly int _numPoints;
        private readonly Random _rnd;
        private readonly int _numWaves;
        private readonly int _numPointsInWave;
        private readonly float _interval;
        private readonly float _intervalStart;

        public MainFooterWaveProcessor(int numWaves, int numMidBreaks, float waveMin, float waveMax, float interval)
        {
            this._numWaves = numWaves;
            this._interval = interval;
            this._intervalStart = -this._interval / 2;
            this._waveMax = waveMax;
            this._waveMin = waveMin;
            this._rnd = new Random();
            // Two corner points are added to the wave points: with two middle breaks there are
            // four wave points and six in all.
            this._numPoints = numMidBreaks + 4;
            this._waves = new SKPoint[numWaves][];
            this._numPointsInWave = numMidBreaks + 2;
            float startY = (waveMin + waveMax) / 2;
            for (int i = 0; i < numWaves; i++)
            {
                this._waves[i] = new SKPoint[_numPoints];
                this._waves[i][0] = new SKPoint(-0.5f, -0.5f);
                this._waves[i][_numPoints - 1] = new SKPoint(0.5f, -0.5f);
                for (int j = 0; j < this._numPointsInWave; j++)
                {
                    // X runs from -0.5 to 0.5; with four wave points that gives -0.5, -1/6, 1/6
                    // and 0.5.
                    this._waves[i][1 + j] = new SKPoint(-0.5f + j / (this._numPointsInWave - 1f), startY);
                }
            }
        }

        public void Process()
        {
            for (int i = 0; i < this._numWaves; i++)
            {
                float newValue = (float)(this._intervalStart + this._rnd.NextDouble() * this._interval);
                float currentPos = this._waves[i][1].Y;
                // The bound test uses only the first wave point; the other points move by their
                // own multiples and are not checked.
                if ((currentPos + newValue > this._waveMax)
                    || (currentPos + newValue < this._waveMin))
                {
                    newValue = -newValue;
                }
                for (int j = 0; j < this._numPointsInWave; j++)
                {
                    // Array points 2 and 3 move five times as far. For example, a step of 0.1
                    // lifts point 1 by 0.1, lowers point 2 by 0.5, lifts point 3 by 0.5 and lowers
                    // point 4 by 0.1.
                    float multiplier = j > 0 && j < 3 ? 5 : 1;
                    if (j % 2 == 0)
                    {
                        this._waves[i][j + 1].Y += (newValue * multiplier);
                    }
                    else
                    {
                        this._waves[i][j + 1].Y -= (newValue * multiplier);
                    }
                }
            }
        }

        public SKPoint[] GetWave(int wave)
        {
            SKPoint[] clonedWave = new SKPoint[this._numPoints];
            for(int i = 0; i < this._numPoints; i++)
            {
                clonedWave[i] = new SKPoint(this._waves[wave][i].X, this._waves[wave][i].Y);
            }
            return clonedWave;
        }
    }
}
