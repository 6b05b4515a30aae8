using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Lorritor.Tests
{
	/// <summary>
	/// An application domain of its own for a test's ElroZoTapi client: ElroZoTapi keeps one client per
	/// domain in its statics (one per process, as in the programs) and registers its callback object
	/// (ElroZoTapiClientUri) once per domain, so each test group that registers a client does it in one
	/// of these. Jobs run in it (Run), and objects made in it (Create) run their methods there.
	/// </summary>
	public class ClientAppDomain : IDisposable
	{
		private readonly AppDomain domain;
		private readonly JobRunner runner;

		public ClientAppDomain(string name)
		{
			domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
			runner = Create<JobRunner>();
		}

		/// <summary>
		/// Runs the method in the domain: a static one as it is, an instance one on a new instance of its
		/// class made there (and disposed after, as xunit does for a test). Its failure comes back as text
		/// (xunit's exceptions do not cross).
		/// </summary>
		public void Run(ThreadStart job)
		{
			string failure = runner.Run(job.Method.DeclaringType.AssemblyQualifiedName, job.Method.Name);
			if (failure != null)
			{
				throw new Xunit.Sdk.XunitException(failure);
			}
		}

		/// <summary>An object of this type made in the domain.</summary>
		public T Create<T>() where T : MarshalByRefObject
		{
			return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
		}

		public virtual void Dispose()
		{
			try
			{
				AppDomain.Unload(domain);
			}
			catch (CannotUnloadAppDomainException)
			{
			}
		}

		public class JobRunner : MarshalByRefObject
		{
			public string Run(string type, string job)
			{
				MethodInfo method = Type.GetType(type).GetMethod(job, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				object target = method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType);
				string failure = null;
				try
				{
					method.Invoke(target, null);
				}
				catch (TargetInvocationException ex)
				{
					failure = ex.InnerException.ToString();
				}
				if (target is IDisposable)
				{
					try
					{
						((IDisposable)target).Dispose();
					}
					catch (Exception ex)
					{
						failure = failure ?? ex.ToString();
					}
				}
				return failure;
			}

			public override object InitializeLifetimeService()
			{
				return null;
			}
		}
	}

	/// <summary>
	/// A test group's fixture: its T made in a client domain of its own (System), disposed with it.
	/// </summary>
	public class ClientAppDomain<T> : ClientAppDomain where T : DomainJobs, IDisposable
	{
		internal readonly T System;

		public ClientAppDomain() : base(typeof(T).Name)
		{
			System = Create<T>();
		}

		public override void Dispose()
		{
			System.Dispose();
			base.Dispose();
		}
	}

	/// <summary>
	/// An object made in a client domain (it lives as long as the domain), whose jobs are run by name.
	/// </summary>
	public class DomainJobs : MarshalByRefObject
	{
		/// <summary>Runs a job here; what fails comes back as an exception that crosses domains.</summary>
		public void Job(string name)
		{
			try
			{
				GetType().GetMethod(name).Invoke(this, null);
			}
			catch (TargetInvocationException ex)
			{
				throw new Exception(ex.InnerException.ToString());
			}
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	/// <summary>
	/// The events a test's client got from ElroZoTapi, written down as they come (Add), forgotten
	/// (Clear) and waited for (Wait), with the service run they come from.
	/// </summary>
	public class ClientEvents : DomainJobs
	{
		internal BrivaZoRunTests.ServiceRun Run;
		protected readonly List<object> events = new List<object>();

		protected void Add(object e)
		{
			lock (events)
			{
				events.Add(e);
			}
		}

		/// <summary>Forgets the events so far.</summary>
		public void Clear()
		{
			lock (events)
			{
				events.Clear();
			}
		}

		/// <summary>The first event of type T since Clear that passes, waiting up to 15 s (or as told) for it (null if none).</summary>
		public T Wait<T>(Predicate<T> passes, int seconds = 15) where T : class
		{
			T found = null;
			Run.WaitFor(() =>
			{
				lock (events)
				{
					found = (T)events.Find(e => e is T && passes((T)e));
				}
				return found != null;
			}, seconds);
			return found;
		}
	}
}
