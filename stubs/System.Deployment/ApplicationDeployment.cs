// Stand-in for System.Deployment.dll (ClickOnce), for running under Mono only.
//
// Mono ships System.Deployment as an empty assembly, so the program stopped at start with a
// TypeLoadException for ApplicationDeployment (CreditView.OnPaint through Global.IsNetworkDeployed).
// This assembly carries the same name and version and only the members the program calls. A copy
// run this way was never installed by ClickOnce, so it reports itself as not network-deployed,
// and CurrentDeployment fails as the real one does outside a deployment. The program still
// compiles against the real reference assembly; on Windows the real one in the GAC is loaded.
// Mono (6.8) takes this copy from the program's folder ahead of its own empty one and does not
// insist on the public key token of the reference, so the stand-in is not signed.
using System;

namespace System.Deployment.Application
{
	public class ApplicationDeployment
	{
		private ApplicationDeployment()
		{
		}

		/// <summary>
		/// Always false: no ClickOnce deployment exists under Mono.
		/// </summary>
		public static bool IsNetworkDeployed
		{
			get { return false; }
		}

		/// <summary>
		/// Throws, as outside a deployment (callers test IsNetworkDeployed first).
		/// </summary>
		public static ApplicationDeployment CurrentDeployment
		{
			get { throw new InvalidDeploymentException("Application identity is not set."); }
		}

		public bool CheckForUpdate()
		{
			throw new InvalidDeploymentException("Application identity is not set.");
		}

		public bool Update()
		{
			throw new InvalidDeploymentException("Application identity is not set.");
		}
	}

	public class DeploymentException : SystemException
	{
		public DeploymentException(string message) : base(message)
		{
		}
	}

	public class InvalidDeploymentException : DeploymentException
	{
		public InvalidDeploymentException(string message) : base(message)
		{
		}
	}
}
