// Stand-in for System.DirectoryServices.ActiveDirectory.Domain (framework assembly
// System.DirectoryServices; Mono's GetComputerDomain throws NotImplementedException):
// this machine is in no domain, so GetComputerDomain/GetCurrentDomain throw
// ActiveDirectoryObjectNotFoundException as on a Windows machine outside a domain.
// It lives in the AccountManagement stand-in: a program using it must not also reference
// System.DirectoryServices (the two Domain types would clash).
using System;

namespace System.DirectoryServices.ActiveDirectory
{
    public class Domain
    {
        private Domain(string name) { Name = name; }

        public string Name { get; }

        public static Domain GetComputerDomain()
            => throw new ActiveDirectoryObjectNotFoundException("The local computer is not joined to a domain or the domain cannot be contacted.", typeof(Domain), null);

        public static Domain GetCurrentDomain()
            => throw new ActiveDirectoryObjectNotFoundException("Current security context is not associated with an Active Directory domain or forest.", typeof(Domain), null);

        public override string ToString() => Name;
    }

    public class ActiveDirectoryObjectNotFoundException : Exception
    {
        public ActiveDirectoryObjectNotFoundException() { }
        public ActiveDirectoryObjectNotFoundException(string message) : base(message) { }
        public ActiveDirectoryObjectNotFoundException(string message, Exception inner) : base(message, inner) { }
        public ActiveDirectoryObjectNotFoundException(string message, Type type, string name) : base(message)
        {
            Type = type;
            Name = name;
        }

        public Type Type { get; }
        public string Name { get; }
    }
}
