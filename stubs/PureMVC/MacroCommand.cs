// Stand-in for PureMVC's MacroCommand (the single-core C# port the app is written against), written from
// the calls: the sub-commands added in InitializeMacroCommand run in the order added, each a new instance.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class MacroCommand : Notifier, ICommand
    {
        private readonly List<Type> subCommands = new List<Type>();

        public MacroCommand()
        {
            InitializeMacroCommand();
        }

        protected virtual void InitializeMacroCommand()
        {
        }

        protected void AddSubCommand(Type commandType)
        {
            subCommands.Add(commandType);
        }

        public void Execute(INotification notification)
        {
            while (subCommands.Count > 0)
            {
                Type commandType = subCommands[0];
                subCommands.RemoveAt(0);
                ICommand command = (ICommand)Activator.CreateInstance(commandType);
                command.Execute(notification);
            }
        }
    }
}
