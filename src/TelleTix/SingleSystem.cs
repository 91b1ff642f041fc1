using System;

namespace TelleTix
{
    /// <summary>
    /// Singleton that is initialized once. Success or Fail runs the matching callback once and then
    /// resets, so Init can be called again.
    /// </summary>
    public class SingleSystem<T> : Singleton<T> where T : new()
	{
		public SingleSystem (){}

		protected Action successCall, error;

		protected bool isInit = false;

		public virtual bool Init(System.Action vSuccessCall,System.Action vError)
		{
			// A second Init before Success or Fail is refused and logged; the refused caller hears
			// of it through its own error, and the running one goes on.
			if (isInit)
			{
				MDebug.LogError("SingleSystem cant init repeate");
				if (vError != null)
					vError();
				return false;
			}
			isInit = true;
			successCall = vSuccessCall;
			error = vError;
			return true;
		}

		public virtual void Fail()
		{
		    MDebug.Log("SingleSystem  Fail ");
            if (error != null)
			    error();
			// Uint runs after the callback, so the callback still sees the system as initialized.
			Uint();
		}

		public virtual void Success(){
		    MDebug.Log("SingleSystem  Success ");
            if (successCall != null)
			    successCall();
			Uint();
		}

		public virtual void Uint()
		{
			isInit = false;
			successCall = null;
			error = null;
		}
	}
}
