/*
 * Declares a debug console contract. Commands are registered by name with a description and a
 * callback that receives the host, the command name and its arguments. Registered echo listeners
 * receive standard, warning and error text.
 */
using System.Collections.Generic;

namespace DebugSample
{
	public delegate void DebugCommandExecute(IDebugCommandHost host, string command, IList<string> arguments);

	public interface IDebugCommandHost : IDebugEchoListner

	{
        

		void RegisterCommand(string command, string description, DebugCommandExecute callback);
		void UnregisterCommand(string command);
		void ExecuteCommand(string command);

		void Echo(string text);
		void EchoWarning(string text);
		void EchoError(string text);

		void RegisterEchoListner(IDebugEchoListner listner);
		void UnregisterEchoListner(IDebugEchoListner listner);
	}

	public enum DebugCommandMessage
	{
		Standard = 1,
		Error = 2,
		Warning = 3,
	}

	public interface IDebugEchoListner
	{
		void Echo(DebugCommandMessage messageType, string text);
	}
}
