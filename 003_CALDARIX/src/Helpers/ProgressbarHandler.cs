namespace CALDARIX.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;

    /// <summary>
    /// Führt einen Fortschrittsbalken durch Vorgänge: start(Schritte, Vorgang), step(Vorgang),
    /// end(Vorgang). Laufen mehrere Vorgänge zugleich, zeigt der Balken ihre Schritte zusammen.
    /// Ein Vorgang endet mit end oder mit seinem letzten Schritt; endet der letzte, steht der
    /// Balken voll und wird mit hideAfterWork ausgeblendet. Aufrufe ohne Vorgang gelten für
    /// processIdentifier. Aufrufe aus anderen Threads werden an den Balken übergeben.
    /// </summary>
    public class ProgressbarHandler
    {
        readonly Action<int, int, bool> _show;
        readonly Func<bool> _invokeRequired;
        readonly Action<MethodInvoker> _invoke;
        readonly Func<bool> _isDisposed;
        readonly Dictionary<string, int> _remainingSteps = new Dictionary<string, int>();
        int _total;
        int _done;

        public ProgressbarHandler(ProgressBarX progressBar)
            : this(delegate (int maximum, int value, bool visible)
            {
                progressBar.Maximum = maximum;
                progressBar.Value = value;
                progressBar.Visible = visible;
            }, () => progressBar.InvokeRequired, mi => progressBar.Invoke(mi), () => progressBar.IsDisposed)
        {
        }

        public ProgressbarHandler(ProgressBar progressBar)
            : this(delegate (int maximum, int value, bool visible)
            {
                progressBar.Maximum = maximum;
                progressBar.Value = value;
                progressBar.Visible = visible;
            }, () => progressBar.InvokeRequired, mi => progressBar.Invoke(mi), () => progressBar.IsDisposed)
        {
        }

        public ProgressbarHandler(ProgressBarItem progressBar)
            : this(delegate (int maximum, int value, bool visible)
            {
                progressBar.Maximum = maximum;
                progressBar.Value = value;
                progressBar.Visible = visible;
            }, () => progressBar.InvokeRequired, mi => progressBar.Invoke(mi), () => progressBar.IsDisposed)
        {
        }

        ProgressbarHandler(Action<int, int, bool> show, Func<bool> invokeRequired, Action<MethodInvoker> invoke, Func<bool> isDisposed)
        {
            _show = show;
            _invokeRequired = invokeRequired;
            _invoke = invoke;
            _isDisposed = isDisposed;
            hideAfterWork = true;
            processIdentifier = string.Empty;
        }

        /// <summary>
        /// Den Balken ausblenden, wenn alle Vorgänge beendet sind (Standard: true)
        /// </summary>
        public bool hideAfterWork { get; set; }

        /// <summary>
        /// Der Vorgang für start, step und end ohne Vorgang (Standard: "")
        /// </summary>
        public string processIdentifier { get; set; }

        public void start(int steps)
        {
            start(steps, processIdentifier);
        }

        /// <summary>
        /// Startet einen Vorgang mit der Anzahl seiner Schritte; ein laufender Vorgang mit demselben
        /// Namen bekommt die Schritte dazu.
        /// </summary>
        public void start(int steps, string processId)
        {
            lock (_remainingSteps)
            {
                if (_remainingSteps.Count == 0)
                {
                    _total = _done = 0;
                }
                int remaining;
                _remainingSteps.TryGetValue(processId, out remaining);
                _remainingSteps[processId] = remaining + steps;
                _total += steps;
            }
            update();
        }

        public void step()
        {
            step(processIdentifier);
        }

        /// <summary>
        /// Ein Schritt des Vorgangs; für einen Vorgang, der nicht läuft, geschieht nichts.
        /// </summary>
        public void step(string processId)
        {
            lock (_remainingSteps)
            {
                int remaining;
                if (!_remainingSteps.TryGetValue(processId, out remaining))
                {
                    return;
                }
                _done++;
                if (remaining <= 1)
                {
                    _remainingSteps.Remove(processId);
                }
                else
                {
                    _remainingSteps[processId] = remaining - 1;
                }
            }
            update();
        }

        public void end()
        {
            end(processIdentifier);
        }

        /// <summary>
        /// Beendet den Vorgang; seine übrigen Schritte gelten als getan.
        /// </summary>
        public void end(string processId)
        {
            lock (_remainingSteps)
            {
                int remaining;
                if (!_remainingSteps.TryGetValue(processId, out remaining))
                {
                    return;
                }
                _done += remaining;
                _remainingSteps.Remove(processId);
            }
            update();
        }

        /// <summary>
        /// Beendet alle Vorgänge
        /// </summary>
        public void forceEnd()
        {
            lock (_remainingSteps)
            {
                _remainingSteps.Clear();
                _done = _total;
            }
            update();
        }

        void update()
        {
            int maximum, value;
            bool visible;
            lock (_remainingSteps)
            {
                maximum = Math.Max(_total, 1);
                value = Math.Min(_done, maximum);
                visible = _remainingSteps.Count > 0 || !hideAfterWork;
            }
            if (_isDisposed())
            {
                return;
            }
            MethodInvoker show = delegate { _show(maximum, value, visible); };
            if (_invokeRequired())
            {
                _invoke(show);
            }
            else
            {
                show();
            }
        }
    }
}
