/*
 * Declares the enums, delegate and interfaces of a licensing component, with no implementation. An
 * IServiceHost hands out an ILicenseService. That service's Load takes a name, raw bytes and an
 * IStorage, so the caller supplies the storage object at load time. ISession is disposable and
 * exposes a storage provider through its Session property.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    public enum ChoiceKind
    {
        FirstChoice = 0,
        SecondChoice = 1
    }

    /// <summary>
    /// None is 0, so an unset or default StatusKind reads as None; ModeKind and FlagKind follow the
    /// same rule.
    /// </summary>
    public enum StatusKind
    {
        None = 0,
        ActiveStatus = 1,
        PendingStatus = 2,
        ClosedStatus = 3
    }

    public enum ModeKind
    {
        None = 0,
        FirstMode = 1,
        SecondMode = 2
    }

    /// <summary>
    /// Numbering starts at 1, so default(LicenseKind), which is 0, matches no named member;
    /// LevelKind and TierKind also start at 1.
    /// </summary>
    internal enum LicenseKind
    {
        TrialLicense = 1,
        BasicLicense = 2,
        StandardLicense = 3,
        ProLicense = 4,
        TeamLicense = 5,
        BusinessLicense = 6,
        EnterpriseLicense = 7,
        SiteLicense = 8,
        LicType = 9,
        ExtendedLicenseA = 10,
        ExtendedLicenseB = 11,
        ExtendedLicenseC = 12,
        ExtendedLicenseD = 13,
        ExtendedLicenseE = 14,
        ExtendedLicenseF = 15,
        ExtendedLicenseG = 16,
        ExtendedLicenseH = 17,
        ExtendedLicenseI = 18,
        ExtendedLicenseJ = 19
    }

    public enum LevelKind
    {
        FirstLevel = 1,
        SecondLevel = 2,
        Single = 3,
        FourthLevel = 4,
        FifthLevel = 5
    }

    public enum PhaseKind
    {
        FirstPhase = 0,
        SecondPhase = 1,
        ThirdPhase = 2,
        FourthPhase = 3
    }
    /// <summary>
    /// Follows the sender-plus-arguments shape of .NET event handlers.
    /// </summary>
    internal delegate void NotifyHandler(
        object sender,
        TripleTextEventArgs args);
    internal interface INotifier
    {
        void SendMessage(
            string message);
    }
    /// <summary>
    /// Inheriting IDisposable lets a session be held in a using statement.
    /// </summary>
    internal interface ISession :
        System.IDisposable
    {
        IStorageProvider Session
        {
            get;
        }

    }
    public enum TierKind
    {
        FirstTier = 1,
        SecondTier = 2,
        ThirdTier = 3,
        FourthTier = 4,
        FifthTier = 5,
        SixthTier = 6
    }

    public enum FlagKind
    {
        None = 0,
        FirstFlag = 1,
        SecondFlag = 2
    }

    public enum StateKind
    {
        FirstState = 0,
        SecondState = 1,
        ThirdState = 2,
        FourthState = 3
    }
    public interface IStorage
    {
        /// <summary>
        /// Each member carries a Code attribute whose integer runs from 0 upward in declaration
        /// order.
        /// </summary>
        [Code(0)]
        bool IsOpened();

        [Code(1)]
        void Store(
            string name, byte[] data);

        [Code(2)]
        TierKind GetTier(
            int index);

        [Code(3)]
        object GetEntry(
            int index);
    }

    public interface ILicenseService
    {
        [Code(0)]
        bool IsOpened();

        [Code(1)]
        void Load(
            string name, byte[] data, IStorage storage);

        [Code(2)]
        object GetObject(
            int index);

        [Code(3)]
        byte[] Process(
            byte[] data);

        [Code(4)]
        byte[] GetBytes();

        [Code(5)]
        bool Verify();

        /// <summary>
        /// Takes another ILicenseService, so two service instances can be compared directly.
        /// </summary>
        [Code(6)]
        bool Matches(
            ILicenseService other);

        [Code(7)]
        System.Guid GetIdentifier();

        [Code(8)]
        FlagKind GetFlag(
            string component);

        [Code(9)]
        StateKind GetState();

        [Code(9)]
        object GetComponent(
            string component);
    }

    public interface IServiceHost
    {
        [Code(0)]
        ILicenseService GetService();
    }


}
