/*
 * Declares the COM interface through which the flash dialog talks to a diagnostic device. The
 * calls narrow step by step: logical link names, then the flash sessions of one chosen link by its
 * short name, then the data blocks of one link and session pair. The caller then starts the
 * session with chosen blocks and parameter values, and polls progress and intermediate results.
 * Lists come back as parallel arrays whose length is given by a separate count parameter, tied to
 * each array through SizeParamIndex.
 */
using System.Runtime.InteropServices;
using torneTec.Common.DataTypes;
using torneTec.Common.InterfaceDefinitions.Diagnostics;

namespace torneTec.DiagnosticsManagementExtensions.COMDeviceAccess
{
    [ComImport, InterfaceType (ComInterfaceType.InterfaceIsIUnknown), Guid ("3F5C870D-D00A-4271-9EB7-B4896595B122")]
    public interface IDSDiagDeviceFlashEcuReDef
    {
        /// <summary>
        /// SizeParamIndex 0 points at plNumberNames, so both name arrays share that count, and
        /// index i in one matches index i in the other; the last selected link comes back as a
        /// single string.
        /// </summary>
        [DispId (1)]
        void GetLogicalLinkNames (out int plNumberNames, 
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 0)] out string[] ppbstrLogicalLinkShortName,
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 0)] out string[] ppbstrLogicalLinkDisplayName, 
            out string pbstrLastSelectedLogicalLink);

        [DispId (2)]
        void GetFlashSessionsForLogicalLink (
            [In] string bstrLogicalLinkShortName, out int plNumberNames,
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 1)] out string[] ppbstrFlashSessionShortName,
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 1)] out string[] ppbstrFlashSessionDisplayName,
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 1)] out string[] ppbstrFlashSessionsDescriptions,
            out string pbstrLastSelectedFlashSession);

        /// <summary>
        /// SizeParamIndex 2 counts the two input strings, so all five arrays take their length from
        /// plNumberDataBlocks; ppbIsLateBoundAllowed carries one int flag per block.
        /// </summary>
        [DispId (3)]
        void GetFlashDataForFlashSession (
            [In] string bstrLogicalLinkShortName,
            [In] string bstrFlashSessionShortName, out int plNumberDataBlocks,
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 2)] out string[] ppbstrFlashDataBlockShortName,
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 2)] out string[] ppbstrFlashDataBlockDisplayName,
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 2)] out string[] ppbstrDataFileName,
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 2)] out string[] ppbstrDataShortName,
            [MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 2)] out int[] ppbIsLateBoundAllowed);

        /// <summary>
        /// Two independent array groups: block names, files and late-bound flags share
        /// lNumberDataBlocks (index 2), while parameter names, paths and values share lCount (index
        /// 6); values are marshalled as VARIANTs.
        /// </summary>
        [DispId (4)]
        void ExecuteFlashSession (
            [In] string bstrLogicalLink, [In] string bstrFlashSession,
            [In] int lNumberDataBlocks,
            [In, MarshalAs (UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 2)] string[] pbstrFlashDataBlockShortNames,
            [In, MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 2)] string[] pbstrFlashDataFiles,
            [In, MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 2)] int[] pbUseLateBound,
            [In] int lCount,
            [In, MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 6)] string[] pbstrShortNames,
            [In, MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 6)] string[] pbstrShortPaths,
            [In, MarshalAs (UnmanagedType.LPArray, ArraySubType = UnmanagedType.Struct, SizeParamIndex = 6)] object[] pvarValues,
            [In] bool isStartIncluded);

        /// <summary>
        /// Reports progress as a single int, so a caller reads it repeatedly while a session runs.
        /// </summary>
        [DispId (5)]
        void GetFlashProgressInfo(out int plProgressInfo);

        [DispId (6)]
        void GetFlashIntermediateResults (out IStrings ppisIntermediateResults);

        /// <summary>
        /// Cancellation is addressed by logical link short name alone, not by session.
        /// </summary>
        [DispId (7)]
        void CancelFlashJob ([In] string bstrLogicalLinkShortName);

        /// <summary>
        /// Parameter triples follow the same layout as in ExecuteFlashSession, here counted by
        /// lCount at index 2, and the device answers with an IDSRequestParameters object.
        /// </summary>
        [DispId (8)]
        void RequestParametersChanged([In] string bstrLogicalLinkShortName,
                            [In] string bstrFlashSessionShortName, [In] int lCount,
                            [In, MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 2)] string[] pbstrShortNames,
                            [In, MarshalAs (UnmanagedType.LPArray, SizeParamIndex = 2)] string[] pbstrShortPaths,
                            [In, MarshalAs (UnmanagedType.LPArray, ArraySubType = UnmanagedType.Struct, SizeParamIndex = 2)] object[] pvarValues,
                            out IDSRequestParameters pRequestParameters);

        [DispId (9)]
        void HasFlashJobInludeStartCommunication(out bool isStartIncluded);
    }
}
