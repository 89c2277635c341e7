// Stand-in for the host's message handler and message module (error module wrapper): messages
// are rendered to the console and answered with OK; the module keeps a stack of messages by id.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.MessageHandler.ComAdapter;

namespace torneTec.Common.MessageHandler
{
    public enum Severity { Error, Warning, Information }

    public enum DialogFormat { OK, OKCancel, MESSAGE_BOX }

    public enum DialogResultCode { OK, Cancel }

    public interface IParameterListItem
    {
        object Value { get; }
    }

    public interface IMessage
    {
        string GetMessageText();
    }

    public interface IMessageHandler
    {
        DialogResultCode DisplayMessages(IMessage message);
        IMessage SubmitChildMessage(int messageCode, Severity severity, DialogFormat dialogFormat, IEnumerable<IParameterListItem> parameters);
        IMessage SubmitChildMessage(int messageCode, Severity severity, DialogFormat dialogFormat, IEnumerable<IParameterListItem> parameters, IMessage parent, object reserved);
    }

    public class BaseMessage
    {
        public BaseMessage(Severity severity)
        {
            Severity = severity;
        }

        public string ModuleName { get; set; }
        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int MessageCode { get; set; }
        public DialogFormat DialogFormat { get; set; }
        public Severity Severity { get; set; }
        public IList<IParameterListItem> Parameters { get; } = new List<IParameterListItem>();

        public void AddParameter(object value) => Parameters.Add(new ParameterListItem(value));

        private sealed class ParameterListItem : IParameterListItem
        {
            public ParameterListItem(object value) => Value = value;
            public object Value { get; }
        }
    }

    public static class MessageHandlerFactory
    {
        public static IMessageHandler CreateMessageHandler(int mainModuleNumber, int subModuleNumber, string moduleName)
            => new ConsoleMessageHandler($"{moduleName} {mainModuleNumber}.{subModuleNumber}");

        private sealed class ConsoleMessageHandler : IMessageHandler
        {
            private readonly string module;

            public ConsoleMessageHandler(string module) => this.module = module;

            public DialogResultCode DisplayMessages(IMessage message)
            {
                Console.WriteLine("Message: " + message.GetMessageText());
                return DialogResultCode.OK;
            }

            public IMessage SubmitChildMessage(int messageCode, Severity severity, DialogFormat dialogFormat, IEnumerable<IParameterListItem> parameters)
                => SubmitChildMessage(messageCode, severity, dialogFormat, parameters, null, null);

            public IMessage SubmitChildMessage(int messageCode, Severity severity, DialogFormat dialogFormat, IEnumerable<IParameterListItem> parameters, IMessage parent, object reserved)
            {
                var values = (parameters ?? Enumerable.Empty<IParameterListItem>()).Select(p => p.Value);
                return new TextMessage($"{module} #{messageCode} {severity} {dialogFormat} ({string.Join(" | ", values)})");
            }
        }
    }

    internal sealed class TextMessage : IMessage, IComMessage
    {
        private readonly string text;

        public TextMessage(string text) => this.text = text;

        public string GetMessageText() => text;

        public IMessage RawMessage => this;
    }
}

namespace torneTec.Common.MessageHandler.ComAdapter
{
    public interface IComMessage
    {
        IMessage RawMessage { get; }
    }
}

namespace torneTec.Common.DSERRORMODULEWRAPPERLib3
{
    using torneTec.Common.MessageHandler;

    public interface _IDSMessageModule2
    {
        void Initialize(object owner, string moduleName, int mainModuleNumber, uint subModuleNumber);
        object GetMessageObject(int stackId);
    }

    public class MessageModuleImplClass : _IDSMessageModule2
    {
        private static readonly Dictionary<int, IComMessage> stack = new Dictionary<int, IComMessage>();

        /// <summary>
        /// What a COM server of the host does when it fails: stacks its message and returns the id
        /// that it puts into a custom HRESULT.
        /// </summary>
        public static int PushMessage(string text)
        {
            lock (stack)
            {
                int id = stack.Count + 1;
                stack[id] = new TextMessage(text);
                return id;
            }
        }

        public void Initialize(object owner, string moduleName, int mainModuleNumber, uint subModuleNumber)
        {
        }

        public object GetMessageObject(int stackId)
        {
            lock (stack)
            {
                return stack.TryGetValue(stackId, out var message) ? message : null;
            }
        }
    }
}
