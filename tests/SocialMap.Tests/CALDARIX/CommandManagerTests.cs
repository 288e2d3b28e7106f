/*
 * Tests the undo and redo history of CommandManagerCALDARIX with AppendCommand, whose execute and
 * undo add a letter to, and take it off, a list shared by all commands of a test. After each step,
 * the list shows which commands the manager has applied. The three tests cover undoing and redoing
 * in order, a new command dropping the commands after the current one, and the limit on how many
 * commands are kept.
 */
using System;
using System.Collections.Generic;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using Xunit;

namespace SocialMap.Tests.Caldarix
{
    public class CommandManagerTests
    {
        /// <summary>
        /// Appends its letter to a shared list and takes it off again.
        /// </summary>
        class AppendCommand : ICommand
        {
            /// <summary>
            /// The list all commands of a test share; its contents after each step show what the
            /// manager has applied.
            /// </summary>
            readonly List<string> _target;
            readonly string _letter;

            public AppendCommand(List<string> target, string letter)
            {
                _target = target;
                _letter = letter;
            }

            public bool canRedo { get { return true; } }
            public bool canUndo { get { return true; } }
            public bool disposeAfterExecute { get { return false; } }
            public DateTime doTime { get { return DateTime.Now; } }
            public bool isDisposed { get; private set; }
            public string text { get { return _letter; } }

            public bool execute()
            {
                _target.Add(_letter);
                return true;
            }

            public bool redo()
            {
                return execute();
            }

            public bool undo()
            {
                // Remove takes off the first equal letter and returns false if none is there. Each
                // test uses distinct letters, so this takes off exactly the letter this command
                // added.
                return _target.Remove(_letter);
            }

            public void Dispose()
            {
                isDisposed = true;
            }
        }

        [Fact]
        public void UndoesAndRedoesSequence()
        {
            List<string> text = new List<string>();
            CommandManagerCALDARIX manager = new CommandManagerCALDARIX();
            foreach (string letter in new[] { "a", "b", "c" })
            {
                Assert.True(manager.executeAndAdd(new AppendCommand(text, letter)));
            }

            // After a, b and c are executed, two undos take off c and then b, leaving only a.
            Assert.True(manager.undoLastCommand());
            Assert.True(manager.undoLastCommand());
            Assert.Equal(new[] { "a" }, text.ToArray());
            Assert.True(manager.redoLastCommand());
            Assert.Equal(new[] { "a", "b" }, text.ToArray());
            // The command redone last, b, is the current one again.
            Assert.Equal("b", manager.currentCommand.text);
            Assert.True(manager.redoLastCommand());
            // After b and c are redone nothing is left to redo, so this third redo reports false.
            Assert.False(manager.redoLastCommand());
            Assert.Equal(new[] { "a", "b", "c" }, text.ToArray());

            // a redo with nothing left to redo keeps the history
            Assert.True(manager.undoLastCommand());
            Assert.Equal(new[] { "a", "b" }, text.ToArray());
        }

        [Fact]
        public void NewCommandDropsOnlyTheUndoneCommands()
        {
            List<string> text = new List<string>();
            CommandManagerCALDARIX manager = new CommandManagerCALDARIX();
            foreach (string letter in new[] { "a", "b", "c" })
            {
                manager.executeAndAdd(new AppendCommand(text, letter));
            }
            manager.undoLastCommand();
            manager.undoLastCommand();
            // The history is now a, b (current) and c (undone).
            manager.redoLastCommand();

            // Adding d drops only the undone c; a and b stay in the history.
            manager.executeAndAdd(new AppendCommand(text, "d"));

            Assert.Equal(new[] { "a", "b", "d" }, manager.commands.ConvertAll(c => c.text).ToArray());
            Assert.False(manager.canRedo);
            manager.undoLastCommand();
            manager.undoLastCommand();
            // Three undos take off d, b and a in that order, which empties the list.
            manager.undoLastCommand();
            Assert.Empty(text);
            Assert.False(manager.canUndo);

            // an undo with nothing left to undo keeps the history
            Assert.False(manager.undoLastCommand());
            Assert.True(manager.redoLastCommand());
            Assert.Equal(new[] { "a" }, text.ToArray());
        }

        [Fact]
        public void KeepsAtMostMaxCommands()
        {
            List<string> text = new List<string>();
            CommandManagerCALDARIX manager = new CommandManagerCALDARIX();
            // With room for two commands, the third add drops the oldest command, a.
            manager.maxCommands = 2;
            AppendCommand first = new AppendCommand(text, "a");
            manager.executeAndAdd(first);
            manager.executeAndAdd(new AppendCommand(text, "b"));
            manager.executeAndAdd(new AppendCommand(text, "c"));

            Assert.Equal(new[] { "b", "c" }, manager.commands.ConvertAll(c => c.text).ToArray());
            // The command dropped for the limit has been disposed by the manager.
            Assert.True(first.isDisposed);
        }
    }
}
