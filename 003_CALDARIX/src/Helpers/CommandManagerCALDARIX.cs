using System;
using System.Collections.Generic;
using CALDARIX.Interfaces;

namespace CALDARIX.Helpers
{
	/// <summary>
	/// Linear undo/redo history of at most maxCommands entries; _lastdo and _lastManagerAction
	/// together mark the position inside it.
	/// </summary>
	public class CommandManagerCALDARIX{
		/// <summary>
		/// Что выполняет последнее действие? execute или undo
		/// </summary>
		enum ManagerAction:sbyte {
			add,
			unExecute,
			execute,
			remove
		}

		List<ICommand> _commands;
		public event CommandManagerChanged managerChanged;
		/// <summary>
		/// The limit is an sbyte, so at most 127 commands are kept.
		/// </summary>
		sbyte _maxCommands=20;
		ICommand _lastdo;
		ManagerAction _lastManagerAction;
		ICommand _lastAddCommand;

		public CommandManagerCALDARIX() {
			_commands=new List<ICommand>();
		}

		protected void onManagerChanged() {
			if(managerChanged!=null) managerChanged(this,EventArgs.Empty);
		}

		public sbyte maxCommands {
			get {return _maxCommands;}
			set {
				_maxCommands=value;
			}
		}

		ManagerAction sm_currentAction {
			get {return _lastManagerAction;}
		}

		public ICommand lastAddCommand {
			get {return _lastAddCommand;}
		}

    /// <summary>
    /// Метод обрабатывает команды
    /// </summary>
    /// <param name="command">команда</param>
    /// <returns>если команда выполнена - вернет true</returns>
		public bool executeAndAdd(ICommand command) {
			// A command that disposes after execute runs once and is never stored, so it cannot be
			// undone.
			if(command!=null && execute(command)) {
				if(command.disposeAfterExecute) {
					try {
						command.Dispose();
					}catch(Exception ex) {
						Helpers.DebugLogbook.write(ex);
					}
					return true;
				}
				add(command);
				_lastAddCommand=_lastdo = command;
				_lastManagerAction=ManagerAction.add;
				onManagerChanged();
				return true;
			}
			return false;
		}

    /// <summary>
    /// Добавляет команду в менеджер
    /// </summary>
    /// <param name="command">команда</param>
		public void add(ICommand command) {
			if(command!=null && !command.disposeAfterExecute) {
				checkCommandPosition();
				checkCommandCount();
				_commands.Add(command);
			}
		}

    /// <summary>
    /// Команды укладываются линейно, в соответствии с нумерацией. 
    /// Новая команда добавляется в позицию после последнего выполненного undo или execute
    /// </summary>
		void checkCommandPosition() {
			// Adding after an undo removes the undone command and everything after it, so redo
			// history is lost; after a redo the redone command stays. Right after an add,
			// clearFrom does nothing.
			if(_lastdo!=null) clearFrom(_lastdo,_lastManagerAction==ManagerAction.unExecute);
		}

    /// <summary>
    /// Не даем боольше максимально возможного количества команд
    /// </summary>
		void checkCommandCount() {
			// Makes room before appending: the oldest command is dropped when the count reaches
			// maxCommands.
			if(_commands.Count>0 && _commands.Count>(maxCommands-1)) {
				ICommand command=_commands[0];
				if(command!=null) remove(command);
				else _commands.RemoveAt(0);
				// If the dropped command was the current position, the position is cleared.
				if(command==_lastdo)_lastdo=null;
			}
		}

    /// <summary>
    /// Позиция для новой команды
    /// </summary>
    public int currentIndex { get { return _commands.IndexOf(_lastdo); } }

    public ICommand currentCommand { get { return _lastdo; } }

    public bool canUndo { get { return nextUndo != null; } }

    public bool canRedo { get { return nextRedo != null; } }

    /// <summary>
    /// Disposes the command before taking it out of the list; an exception from Dispose is logged
    /// and does not stop the removal.
    /// </summary>
    bool remove(ICommand command) {
			if(command!=null) {
				try {
					command.Dispose();
				}catch(Exception ex) {
					Helpers.DebugLogbook.write(ex);
				}
				_commands.Remove(command);
				return !_commands.Contains(command);
			}
			return false;
		}

    public int clearFrom(ICommand command, bool includeThisCommand) {
      int ret = 0;
		// Right after an add, nothing is treated as undone, so nothing is cleared.
		if(_lastManagerAction!=ManagerAction.add) {
			int index=_commands.IndexOf(command);
			if(index>=0) {
				if(!includeThisCommand) index++;
				ret=_commands.Count-index;
				if(ret>0) {
					for(int i=index;i<_commands.Count;i++) {
						// remove shrinks the list, so the index steps back to stay on the next
						// element.
						if(remove(_commands[i])) i--;
					}
					onManagerChanged();
				}
			}
		}
		return ret;
	}

    public List<ICommand> commands { get { return _commands; } }

    public int clear() {
      int ret = _commands.Count;
      _commands.Clear();
      onManagerChanged();
      return ret;
    
    }

    public bool redo(ICommand command) {
			if(command==null) return false;
			if(command.canRedo==false) return false;
			return command.redo();
		}

		public bool execute(ICommand command) {
			if(command==null) return false;
			// The execute check uses canRedo, the same flag as redo.
			if(command.canRedo==false) return false;
			return command.execute();
		}

    public ICommand nextRedo {
			get {
				if(_lastdo!=null && _lastdo.isDisposed==false) {
					int index=_commands.IndexOf(_lastdo);
					// Right after an add, the current command is the newest one, so there is
					// nothing to redo.
					if(_lastManagerAction==ManagerAction.add) return null;
					if(_lastManagerAction==ManagerAction.execute) index++;
					if(0<=index && index<_commands.Count) {
						return _commands[index];
					}
				}
				return null;
			}
		}

    public ICommand nextUndo {
			get {
				if(_lastdo!=null && _lastdo.isDisposed==false) {
					int index=_commands.IndexOf(_lastdo);
					// After an undo, the current command is already undone, so the next undo
					// target is the one before it.
					if(_lastManagerAction==ManagerAction.unExecute) {
						//мы уже отменили одну команду, теперь идем назад
						index--;
					}
					if(0<=index && index<_commands.Count) {
						return _commands[index];
					}
				}
				return null;
			}
		}

    public bool redoLastCommand() {
			// The position moves even if redo then returns false, and stays when there is nothing
			// to redo.
			ICommand next=nextRedo;
			if(next!=null) {
				_lastdo=next;
				bool ret=redo(_lastdo);

				_lastManagerAction=ManagerAction.execute;
				onManagerChanged();
				return ret;
			}
			return false;
		}
		public bool undoLastCommand() {
			ICommand next=nextUndo;
			if(next!=null) {
				_lastdo=next;
				bool ret=undo(_lastdo);
				_lastManagerAction=ManagerAction.unExecute;
				onManagerChanged();
				return ret;
			}
			return false;
		}

    public bool undo(ICommand command) {
			if(command==null) return false;
			if(command.canUndo==false) return false;
			return command.undo();
		}
  }
}
