/*
 * Declares a check that takes an untyped profile object and returns a localizable result.
 */
using System;
using galvotor.Library.Wrappers;

namespace galvotor.Common.Profile.Interfaces
{
  public interface IProfileTester
  {
    BaseLocalizableResultWrapper TestProfile(Object profileObject);
  }
}
