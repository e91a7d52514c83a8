using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SolroRen.Chess.Engines;
using SolroRen.Chess.Internal;

namespace AlienForms.Droid.Services.UCI
{
    /// <summary>
    /// Runs an installed engine binary as a process and talks UCI to it. Every output line goes to
    /// the current translator with the position of the last SetPosition. Without an engine, or
    /// when the engine does not answer the handshake, Initialized is false and every member does
    /// nothing.
    /// </summary>
    internal class AndroidUCIEngine : IEngine
    {
        private const int HANDSHAKE_TIMEOUT = 10000;
        private const int STOP_TIMEOUT = 5000;

        private readonly object _inputLock = new object();
        private readonly SemaphoreSlim _handshake = new SemaphoreSlim(0);
        // Set while no search runs: a go resets it, its bestmove sets it.
        private readonly ManualResetEventSlim _idle = new ManualResetEventSlim(true);
        private Process _process;
        private IEngineTranslator _translator;
        private ChessPosition _position;
        private TaskCompletionSource<string> _bestMove;
        private volatile bool _ended;

        public bool Initialized { get; private set; }

        public AndroidUCIEngine(ProcessPriorityClass priority, IInstalledEngine engine)
        {
            if (!(engine is EngineResolve resolve) || !File.Exists(resolve.Path))
                return;

            try
            {
                _process = Process.Start(new ProcessStartInfo(resolve.Path)
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true,
                });
                _process.PriorityClass = priority;
                new Thread(ReadOutput) { IsBackground = true, Name = "uci " + resolve.Name }.Start(_process);

                Initialized = Handshake("uci") && Handshake("isready");
            }
            catch (Exception)
            {
            }

            if (!Initialized)
                Free();
        }

        private bool Handshake(string command)
        {
            Send(command);
            return _handshake.Wait(HANDSHAKE_TIMEOUT) && !_ended;
        }

        private void ReadOutput(object process)
        {
            var output = ((Process)process).StandardOutput;
            string line;
            while ((line = ReadLine(output)) != null)
            {
                if (line == "uciok" || line == "readyok")
                    _handshake.Release();

                try
                {
                    _translator?.Translate(_position, line);
                }
                catch (Exception)
                {
                    // A faulty translator must not end the conversation with the engine.
                }

                if (line.StartsWith("bestmove"))
                    _idle.Set();
            }

            // The engine has gone: nothing waits for it any more.
            _ended = true;
            Initialized = false;
            _handshake.Release();
            _idle.Set();
            Interlocked.Exchange(ref _bestMove, null)?.TrySetResult(null);
        }

        private static string ReadLine(StreamReader output)
        {
            try
            {
                return output.ReadLine();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void Send(string command)
        {
            lock (_inputLock)
            {
                try
                {
                    _process?.StandardInput.WriteLine(command);
                    _process?.StandardInput.Flush();
                }
                catch (Exception)
                {
                }
            }
        }

        public void SetTranslator(IEngineTranslator translator)
        {
            _translator = translator;
        }

        public void SetPlayingTranslator()
        {
            _translator = new DefaultPlayingTranslator(move => Interlocked.Exchange(ref _bestMove, null)?.TrySetResult(move));
        }

        public void GoInfinite()
        {
            Go("go infinite");
        }

        public Task<string> GoTime(int milliseconds)
        {
            return Search("go movetime " + milliseconds);
        }

        public async Task<string> SendCandidates(List<string> heumasCandidates, int milliseconds)
        {
            string move = await Search("go movetime " + milliseconds + " searchmoves " + string.Join(" ", heumasCandidates));
            // The caller plays the answer, so it is always one of the candidates.
            return move != null && heumasCandidates.Contains(move) || heumasCandidates.Count == 0 ? move : heumasCandidates[0];
        }

        /// <summary>
        /// Starts a search whose own bestmove completes the task: any earlier search is stopped
        /// and drained first.
        /// </summary>
        private Task<string> Search(string command)
        {
            if (!Initialized)
                return Task.FromResult<string>(null);

            Stop();
            var bestMove = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            _bestMove = bestMove;
            Go(command);
            return bestMove.Task;
        }

        private void Go(string command)
        {
            if (!Initialized)
                return;

            Stop();
            _idle.Reset();
            Send(command);
        }

        public void SendUciLine()
        {
            if (Initialized)
                Send("uci");
        }

        public void SetEnergy(EngineEnergy energy)
        {
            if (!Initialized)
                return;

            Stop();
            if (energy != EngineEnergy.Unused)
                Send("setoption name Threads value " + (energy == EngineEnergy.High ? Environment.ProcessorCount : 1));
        }

        public void SetMultiPV(int pvCount)
        {
            if (Initialized)
                Send("setoption name MultiPV value " + pvCount);
        }

        public void SetPosition(IRules rules)
        {
            if (!Initialized)
                return;

            _position = rules.GetCurrentPosition();
            Send("position fen " + rules.GetFEN());
        }

        public void Stop()
        {
            if (!Initialized || _idle.IsSet)
                return;

            // Lines of the stopped search still belong to the old position, so they are drained
            // before anything new is sent.
            Send("stop");
            _idle.Wait(STOP_TIMEOUT);
        }

        public void Free()
        {
            var process = Interlocked.Exchange(ref _process, null);
            if (process == null)
                return;

            Initialized = false;
            try
            {
                process.StandardInput.WriteLine("quit");
                process.StandardInput.Flush();
                if (!process.WaitForExit(1000))
                    process.Kill();
            }
            catch (Exception)
            {
            }
            process.Dispose();
            Interlocked.Exchange(ref _bestMove, null)?.TrySetResult(null);
        }
    }
}
