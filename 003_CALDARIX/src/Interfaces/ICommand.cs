/*
 * Contract for a disposable command: execute, undo and redo each return a bool, with flags and a
 * timestamp alongside.
 */
namespace CALDARIX.Interfaces
{
    using System;

    public interface ICommand : IDisposable
    {
        bool canRedo { get; }

        bool disposeAfterExecute { get; }

        DateTime doTime { get; }

        bool execute();

        bool isDisposed { get; }

        bool canUndo { get; }

        bool redo();

        string text { get; }

        bool undo();
    }

}
