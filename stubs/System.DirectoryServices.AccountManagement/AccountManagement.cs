// Stand-in for System.DirectoryServices.AccountManagement (the sign-in service; Mono has none):
// this machine is in no domain. A domain context cannot be opened (PrincipalServerDownException,
// as Windows answers outside a domain); machine and application-directory contexts open but know
// no accounts, so FindByIdentity returns null there.
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Machine = 0, Domain = 1, ApplicationDirectory = 2 }

    public enum IdentityType { SamAccountName = 0, Name = 1, UserPrincipalName = 2, DistinguishedName = 3, Sid = 4, Guid = 5 }

    [Flags]
    public enum ContextOptions { Negotiate = 1, SimpleBind = 2, SecureSocketLayer = 4, Signing = 8, Sealing = 16, ServerBind = 32 }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType) : this(contextType, null, null, null, null) { }
        public PrincipalContext(ContextType contextType, string name) : this(contextType, name, null, null, null) { }
        public PrincipalContext(ContextType contextType, string name, string container) : this(contextType, name, container, null, null) { }
        public PrincipalContext(ContextType contextType, string name, string userName, string password) : this(contextType, name, null, userName, password) { }

        public PrincipalContext(ContextType contextType, string name, string container, string userName, string password)
        {
            if (contextType == ContextType.Domain || contextType == ContextType.ApplicationDirectory && string.IsNullOrEmpty(name))
                throw new PrincipalServerDownException("The server could not be contacted.");
            ContextType = contextType;
            Name = contextType == ContextType.Machine ? (string.IsNullOrEmpty(name) ? Environment.MachineName : name) : name;
            Container = container;
            UserName = userName;
        }

        public ContextType ContextType { get; }
        public string Name { get; }
        public string Container { get; }
        public string UserName { get; }
        public string ConnectedServer => ContextType == ContextType.Machine ? Name : null;

        /// <summary>No account store stands behind this stand-in: every check fails.</summary>
        public bool ValidateCredentials(string userName, string password) => false;

        public void Dispose() { }
    }

    public abstract class Principal : IDisposable
    {
        public PrincipalContext Context { get; protected set; }
        public ContextType ContextType => Context?.ContextType ?? ContextType.Machine;
        public SecurityIdentifier Sid { get; protected set; }
        public string SamAccountName { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string UserPrincipalName { get; set; }
        public string DistinguishedName { get; protected set; }
        public Guid? Guid { get; protected set; }

        public override string ToString() => Name;
        public void Dispose() { }
    }

    public abstract class AuthenticablePrincipal : Principal
    {
        public bool? Enabled { get; set; }
    }

    public class UserPrincipal : AuthenticablePrincipal
    {
        public UserPrincipal(PrincipalContext context) { Context = context ?? throw new ArgumentNullException(nameof(context)); }

        public string GivenName { get; set; }
        public string Surname { get; set; }
        public string EmailAddress { get; set; }

        /// <summary>Looks the account up; no context of this stand-in knows any, so the answer is null.</summary>
        public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            if (identityValue == null) throw new ArgumentNullException(nameof(identityValue));
            return null;
        }

        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
            => FindByIdentity(context, identityValue);
    }

    public abstract class PrincipalException : ExternalException
    {
        protected PrincipalException() { }
        protected PrincipalException(string message) : base(message) { }
        protected PrincipalException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>The directory server (domain controller) could not be reached.</summary>
    public class PrincipalServerDownException : PrincipalException
    {
        public PrincipalServerDownException() { }
        public PrincipalServerDownException(string message) : base(message) { }
        public PrincipalServerDownException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class PrincipalOperationException : PrincipalException
    {
        public PrincipalOperationException() { }
        public PrincipalOperationException(string message) : base(message) { }
    }

    public class NoMatchingPrincipalException : PrincipalException
    {
        public NoMatchingPrincipalException() { }
        public NoMatchingPrincipalException(string message) : base(message) { }
    }

    public class MultipleMatchesException : PrincipalException
    {
        public MultipleMatchesException() { }
        public MultipleMatchesException(string message) : base(message) { }
    }
}
