/*
 * Holds a SignedActivationObject together with a ConcretActivation in one object; the constructor
 * sets both references, and the read-write properties can replace them.
 */
using ActivationTransfer;

namespace Talsara.Activation.Client.Data
{
  public class SignedConcretActivation
  {
    private SignedActivationObject m_oSignedObject = null;
    private ConcretActivation m_oConcretActivation = null;

    /// <summary>
    /// Stores both arguments as given, without null checks, so either property may return null.
    /// </summary>
    public SignedConcretActivation( SignedActivationObject oSignedObject, ConcretActivation oConcretActivation )
    {
      this.m_oSignedObject = oSignedObject;
      this.m_oConcretActivation = oConcretActivation;
    }

    public SignedActivationObject SignedObject
    {
      get{ return this.m_oSignedObject; }
      set{ this.m_oSignedObject = value; }
    }

    public ConcretActivation ConcretActivation
    {
      get{ return this.m_oConcretActivation; }
      set{ this.m_oConcretActivation = value; }
    }
  }
}
