/*
 * Drives a WPF dialog in which the user picks a logical link, a flash session, data files and job
 * parameters, then runs and watches a flash job on the IDSDiagDeviceFlashEcuReDef device object.
 * Choices cascade: the logical link decides the sessions, the session decides the data blocks, and
 * both decide the job parameters, each step refilling collections on the FlashModel found in the
 * grid's DataContext. Every handler shares the lockForUpdate flag, so changes the code makes
 * itself do not start these reloads again. Typed parameter text is parsed back into typed values,
 * clamped to the device's limits and formatted again. After a start, a 50 ms DispatcherTimer polls
 * results and progress until progress reaches 100, a COM call fails or the user aborts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.Globalization;

using torneTec.Common;
using torneTec.Common.DataTypes;
using torneTec.Common.HelpAccess;
using torneTec.Common.InterfaceDefinitions.Diagnostics;
using torneTec.Common.MessageHandler;
using torneTec.DiagnosticsManagementExtensions.COMDeviceAccess;
using torneTec.DiagnosticsManagementExtensions.FlashDialogModel;
using torneTec.DiagnosticsManagement.Messages;

namespace torneTec.DiagnosticsManagementExtensions
{
    public partial class FlashEcuDialog : Window 
    {
        /// <summary>
        /// The one adapter behind every warning, error dialog and COM exception report in the
        /// dialog; UpdateFlashJobParameters also hands it to each FlashJobParameter it creates.
        /// </summary>
        private readonly ComMessageHandlerAdapter messageHandlerAdapter = new ComMessageHandlerAdapter();
        /// <summary>
        /// Collects the timestamped result lines of the current run. ExecuteButtonClick clears it,
        /// each timer tick adds to it, and UpdateMessageTextBox writes all of it into the output
        /// box on every tick.
        /// </summary>
        private readonly List<string> intermediateResults = new List<string>();
        /// <summary>
        /// Comes from FlashGrid.DataContext rather than being created here, so the XAML has to
        /// supply a FlashModel instance. Every list and selection bound to the controls lives on
        /// this object.
        /// </summary>
        private readonly FlashModel flashModel;
        private readonly IDSDiagDeviceFlashEcuReDef diagDeviceFlashEcu;
        /// <summary>
        /// Polling timer for a running flash job. A DispatcherTimer ticks on the UI thread, so its
        /// handler can set controls directly without marshalling.
        /// </summary>
        private readonly DispatcherTimer timer = new DispatcherTimer();

        /// <summary>
        /// Re-entrancy guard. It is set while the code itself refills or rewrites model data, so
        /// the selection and property-changed handlers raised by those writes return without
        /// starting another reload or conversion.
        /// </summary>
        private bool lockForUpdate;
        /// <summary>
        /// True from just before ExecuteFlashSession until the run ends by finishing, failing or
        /// being aborted. It switches the execute button between start and abort, and it makes
        /// OnClosing ask before the window closes.
        /// </summary>
        private bool flashProzessStarted;
        /// <summary>
        /// Set only after the device accepted CancelFlashJob. The tick handler reads it once
        /// progress reaches 100 to choose the aborted text over the finished text.
        /// ExecuteButtonClick resets it at each start.
        /// </summary>
        private bool flashSessionAborted;
        /// <summary>
        /// Start time of the current run; each tick subtracts it from the current time to show the
        /// elapsed hh:mm:ss.
        /// </summary>
        private DateTime flashProzessStartedTime;
        /// <summary>
        /// The output box text at the moment a run started. UpdateMessageTextBox rebuilds the box
        /// from this text, so the output of earlier runs stays above the new results.
        /// </summary>
        private string oldOutPutText;

        /// <summary>
        /// Stores the device object and fills the whole model from it at once, so all the device
        /// queries happen during construction.
        /// </summary>
        public FlashEcuDialog(IDSDiagDeviceFlashEcuReDef diagDeviceFlashEcu)
        {
            InitializeComponent();
            Background = SystemColors.ControlBrush;

            this.diagDeviceFlashEcu = diagDeviceFlashEcu;

            // The cast throws if the XAML has not set a FlashModel as the grid's DataContext.
            flashModel = (FlashModel)FlashGrid.DataContext;
            
            InitFlashModel();
        }

       /// <summary>
       /// Runs the full cascade once with lockForUpdate held. The &amp;&amp; chain stops at the
       /// first step that returns false (no links, no sessions, no data blocks, or a COM failure),
       /// and job parameters and options are then not loaded at all. Each failing step has already
       /// shown its own message and disabled controls. Any other exception shows the generic update
       /// error. The flag is cleared in finally, so later user changes are handled even after a
       /// failure.
       /// </summary>
       private void InitFlashModel()
        {
            lockForUpdate = true;
            try
            {
                if (UpdateLogicalLinks() && UpdateFlashSession() && UpdateFlashDataBlocks() )                
                {
                    // With false no current values are sent, so the device answers with the
                    // default parameters for the selected link and session.
                    UpdateFlashJobParameters(false);

                    // Reached only when parameters were loaded; it reads whether the flash job
                    // itself includes starting communication.
                    UpdateOptions();
                }
            }
            catch (Exception)
            {
                var message = new IDS_ERROR_BY_UPDATE();

                messageHandlerAdapter.DisplayErrorMessage(message);
            }
            finally
            {
                lockForUpdate = false;
            }
        }

       /// <summary>
       /// Keeps data blocks that share a DataShortName on the same file. When one block's FileName
       /// changes, each other block with the same DataShortName gets the same file name, and
       /// changes to other properties are ignored. The lock makes any change events raised by these
       /// copies return at the first check. Example: blocks A and B both have DataShortName D;
       /// picking a file for A sets B.FileName to that file, and B's own change is not spread
       /// again.
       /// </summary>
       private void FlashDataBlockChanged(object sender, PropertyChangedEventArgs e)
       {
           if (!lockForUpdate)
           {
               lockForUpdate = true;

               if (e.PropertyName == "FileName")
               {
                   var changedDataBlock = (FlashDataBlockItem)sender;

                   // All Flash Data Items with the same DataBlockName will have the same file
                   foreach (FlashDataBlockItem item in flashModel.FlashDataBlocks)
                   {
                       // Comparison by reference skips the block that raised the event; only the
                       // DataShortName decides which other blocks are updated.
                       if (changedDataBlock != item && changedDataBlock.DataShortName == item.DataShortName)
                           item.FileName = changedDataBlock.FileName;
                   }
               }

               lockForUpdate = false;
           }
       }

        #region FormEvents

        /// <summary>
        /// Has no work to do; all loading already happened in the constructor.
        /// </summary>
        private void LoadedFlashDialog(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// A new logical link reloads the sessions, then the data blocks, then the default job
        /// parameters, each step only if the one before returned true. The lock check skips
        /// selection events raised while the update methods themselves set the selected items.
        /// </summary>
        private void LogicalLinkSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!lockForUpdate)
            {
                try
                {
                    lockForUpdate = true;

                    if (UpdateFlashSession() && UpdateFlashDataBlocks())
                    {
                        UpdateFlashJobParameters(false);
                    }
                }
                catch (Exception)
                {
                    var message = new IDS_ERROR_BY_UPDATE();

                    messageHandlerAdapter.DisplayErrorMessage(message);
                }
                finally
                {
                    lockForUpdate = false;
                }
            }
        }

        /// <summary>
        /// The same cascade one level lower: a new session reloads the data blocks and then the
        /// default job parameters, while the logical link list is left as it is.
        /// </summary>
        private void FlashSessionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!lockForUpdate)
            {
                lockForUpdate = true;

                try
                {
                    if (UpdateFlashDataBlocks())
                    {
                        UpdateFlashJobParameters(false);
                    }
                }
                catch (Exception)
                {
                    var message = new IDS_ERROR_BY_UPDATE();

                    messageHandlerAdapter.DisplayErrorMessage(message);
                }
                finally
                {
                    lockForUpdate = false;
                }
            }
        }

        /// <summary>
        /// Handles edits in the parameter grid. A change of Value, such as a choice from the option
        /// list, only asks the device again with all current values. A change of DisplayValue,
        /// which is typed text, is first parsed into Value and then sent the same way.
        /// UpdateFlashJobParameters replaces every row with a new object, so the lock has to stay
        /// held while the conversion and rebuild write Value and DisplayValue.
        /// </summary>
        private void FlashJobParameterChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is FlashJobParameter)
            {
                var flashJobParameter = (FlashJobParameter)sender;

                if (e.PropertyName == "Value")
                {
                    if (!lockForUpdate)
                    {
                        lockForUpdate = true;

                        try
                        {
                            UpdateFlashJobParameters(true);
                        }
                        catch (Exception)
                        {
                            var message = new IDS_ERROR_BY_UPDATE();

                            messageHandlerAdapter.DisplayErrorMessage(message);
                        }
                        finally
                        {
                            lockForUpdate = false;
                        }
                    }
                }

                if (e.PropertyName == "DisplayValue")
                {
                    if (!lockForUpdate)
                    {
                        lockForUpdate = true;

                        try
                        {
                            // When conversion fails, the old or clamped value stays in Value, and
                            // the device is still asked with that value.
                            ConvertDisplayValueToObject(flashJobParameter);

                            UpdateFlashJobParameters(true);
                        }
                        catch (Exception)
                        {
                            var message = new IDS_ERROR_BY_UPDATE();

                            messageHandlerAdapter.DisplayErrorMessage(message);
                        }
                        finally
                        {
                            lockForUpdate = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the conversion with the lock held and then restores the previous lock state instead
        /// of clearing it, so it gives the same result whether or not an update is already running.
        /// </summary>
        private bool ConvertDisplayValueToObjectLocked(FlashJobParameter flashJobParameter)
        {
            bool oldValue = lockForUpdate;

            lockForUpdate = true;
            bool ret = ConvertDisplayValueToObject(flashJobParameter);
            lockForUpdate = oldValue;
            
            return ret;
        }

        /// <summary>
        /// Chooses the parser from the runtime type of the current Value, not from DataType. A type
        /// with a public static Parse(string) goes to the numeric path; bool has one too and takes
        /// that path. Next come string and byte array. Any other type shows a warning and puts
        /// Value's text back into DisplayValue. The result is false when the input was rejected or
        /// changed; read-only parameters return true and stay as they are.
        /// </summary>
        private bool ConvertDisplayValueToObject(FlashJobParameter flashJobParameter)
        {
            bool ret = true;
            
            // Value must be non-null here, because the type of the existing value decides how the
            // new text is read.
            Type  type = flashJobParameter.Value.GetType();

            // in case the job parameter is "read only" it not editable, so no converting has to be done
            if (flashJobParameter.ReadOnly)
            {
                return true;
            }

            // the form of the displayed value depends on the type and the used display mode flag
            MethodInfo parseMethodInfo = type.GetMethod("Parse", new[] { typeof(string) });

            // Neither string nor byte[] has a Parse(string) method, so both fall through to the
            // branches below.
            if (parseMethodInfo != null)
            {
                // Value type was a nummeric type
                // to convert the given input (which is of type string) to the corresponding nummeric value we use a type specific Parse method
                // e.g. ("123") ==>  UInt32.Parse("123")

                ret = ConvertStringToNummeric(flashJobParameter);
            }
            else if (type == typeof(string))
            {
                // When we deal with a string value, the displayed value and it can't have a format other than string
                // so we can directly store it in  the Value attribute.
                ret = ConvertStringToString(flashJobParameter);
            }
            else if (type == typeof(byte[]))
            {
                // Byte arrays are typed as 0x followed by hex digits; the length and digit rules
                // are in ConvertStringToBytefield.
                ret = ConvertStringToBytefield(flashJobParameter);
            }
            else
            {
                // ups, this shouldn't happen
                // this case points to a programming error in the COM-Server

                var message = new IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED(flashJobParameter.DisplayValue, flashJobParameter.Value.GetType().Name, flashJobParameter.Value.ToString(), flashJobParameter.Name.DisplayName);

                // Writing DisplayValue below raises another change; the lock held by the caller
                // keeps it from being handled as a new edit.
                messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                //restore old Value
                flashJobParameter.DisplayValue = flashJobParameter.Value.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Parses DisplayValue into the same numeric type as the current Value, according to the
        /// display mode: decimal (also used for every double or float), hexadecimal with a 0x
        /// prefix, or binary with a 0b prefix for six integer types. A parse failure keeps the old
        /// value. The result is then clamped to MinValue and MaxValue with CompareTo, stored in
        /// Value and formatted into DisplayValue again. Returns true only when the input was stored
        /// as typed.
        /// </summary>
        private bool ConvertStringToNummeric(FlashJobParameter flashJobParameter)
        {
            bool ret = true;
            
            string displayedString = flashJobParameter.DisplayValue;
            Type  type = flashJobParameter.Value.GetType();

            // the form of the displayed value depends on the type and the used display mode flag
            DisplayModeFlags displayModeFlag = flashJobParameter.DisplayModeFlags;

            // In case the destination type is a floating point type we can only convert a normal decimal notation
            // so we don't need to examine the display moe                
            MethodInfo parseMethodInfo = type.GetMethod("Parse", new[] { typeof(string) });

            // Each branch must assign newValue, either the parsed value or the previous Value when
            // the input is rejected, because the range check below reads it.
            object newValue;

            // Example: Value is 5 as UInt32 with DEC_NUMBER and the text "300";
            // UInt32.Parse("300") is called through reflection and gives 300.
            if (displayModeFlag == DisplayModeFlags.NO_FLAGS || displayModeFlag == DisplayModeFlags.DEC_NUMBER ||
                flashJobParameter.Value is double || flashJobParameter.Value is float)
            {
                // the representation is a decimal, so we can use the Parse method to convert the displayed value
                object[] args = { displayedString };
                try
                {
                    // Invoke on a static method ignores the target object. A FormatException or
                    // OverflowException thrown by Parse arrives wrapped in
                    // TargetInvocationException, which is why only that type is caught.
                    newValue = parseMethodInfo.Invoke(flashJobParameter.Value, args);

                }
                catch (TargetInvocationException)
                {
                    var message = new IDS_INVALID_ENTERED_VALUE(displayedString, flashJobParameter.Name.DisplayName, flashJobParameter.DataType, flashJobParameter.Value.ToString());

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    // restore old value
                    newValue = flashJobParameter.Value;
                    ret = false;
                }
            }
            else if (displayModeFlag == DisplayModeFlags.HEXADECIMAL)
            {
                // do we have a valid pefix for the hexadecimal value?
                if (displayedString.Length < 2 || !displayedString.StartsWith("0x"))
                {
                    // DisplayValue is first rebuilt from the unchanged Value, so the warning can
                    // show the user the current value in the expected format.
                    ConvertValueToStringByDisplayModeFlag(flashJobParameter);

                    var message = new IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE(displayedString, flashJobParameter.Name.DisplayName, Reesources.DISPLAY_MODE_HEX, "0x", flashJobParameter.DisplayValue);

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    // Returns early: on a missing prefix neither the value nor the limits are
                    // touched.
                    return false;
                }

                // Remove preffix
                displayedString = displayedString.Substring(2);
                
                // To convert the displayed hexadecimal value we have to use an other overload of the Parse method
                // e.g. ("123", 16) ==>  UInt32.Parse("123", 16)
                parseMethodInfo = type.GetMethod("Parse", new[] { typeof(string), typeof(NumberStyles) });

                if (parseMethodInfo != null)
                {
                    // AllowHexSpecifier reads the digits as hex without a 0x, which is why the
                    // prefix was cut off first. Example: "0x1F" becomes "1F" and gives 31; for
                    // Int16, "0xFFFF" gives -1 because the digits are read as the type's bit
                    // pattern.
                    object[] args = { displayedString, NumberStyles.AllowHexSpecifier };
                    
                    try
                    {
                        newValue = parseMethodInfo.Invoke(flashJobParameter.Value, args);

                    }
                    catch (TargetInvocationException)
                    {
                        var message = new IDS_INVALID_ENTERED_VALUE(flashJobParameter.DisplayValue, flashJobParameter.Name.DisplayName, flashJobParameter.DataType, flashJobParameter.Value.ToString());

                        messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                        // restore old value
                        newValue = flashJobParameter.Value;
                        ret = false;
                    }
                }
                else
                {
                    var message = new IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED(displayedString, flashJobParameter.Value.GetType().ToString(), flashJobParameter.Value.ToString(), flashJobParameter.Name.DisplayName);

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    // restore old value
                    newValue = flashJobParameter.Value;
                    ret =  false;
                }
            }
            else if (displayModeFlag == DisplayModeFlags.BINARY)
            {                
                // Binary input is read with Convert.ToXxx(text, 2), chosen by the type of the old
                // value; only Int16, Int32, Int64, UInt16, UInt32 and UInt64 are supported.
                // Example: "0b101" becomes "101" and gives 5.
                object oldvalue = flashJobParameter.Value;
                  // do we have a valid prefix for the binary value?
                
                if (displayedString.Length < 2 || !displayedString.StartsWith("0b"))
                {

                    ConvertValueToStringByDisplayModeFlag(flashJobParameter);

                    var message = new IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE(displayedString, flashJobParameter.Name.DisplayName, Reesources.DISPLAY_MODE_BINARY, "0b", flashJobParameter.DisplayValue);

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    return false;
                }

                // Remove preffix
                displayedString = displayedString.Substring(2);

                // Convert reports bad digits as FormatException and too many digits as
                // OverflowException directly, not wrapped as the reflection calls are. For signed
                // types sixteen 1 digits give -1 as Int16, because base-2 text is read as a bit
                // pattern.
                try
                {
                    // the representation is a binary value, so we have to convert it to the corresponding decimal value
                    if (oldvalue is Int16)
                    {
                        newValue = Convert.ToInt16(displayedString, 2);
                    }
                    else if (oldvalue is Int32)
                    {
                        newValue = Convert.ToInt32(displayedString, 2);
                    }
                    else if (oldvalue is Int64)
                    {
                        newValue = Convert.ToInt64(displayedString, 2);
                    }
                    else if (oldvalue is UInt16)
                    {
                        newValue = Convert.ToUInt16(displayedString, 2);
                    }
                    else if (oldvalue is UInt32)
                    {
                        newValue = Convert.ToUInt32(displayedString, 2);
                    }
                    else if (oldvalue is UInt64)
                    {
                        newValue = Convert.ToUInt64(displayedString, 2);
                    }
                    else
                    {
                        // Any other type in binary mode, such as byte, is refused, and the
                        // previous value is kept.
                        var message = new IDS_DISPLAY_MODE_NOT_SUPPORTED(Reesources.DISPLAY_MODE_BINARY, oldvalue.GetType().Name, flashJobParameter.Name.DisplayName);

                        messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                        // restore old value
                        newValue = oldvalue;
                        ret = false;
                    }
                }
                catch (FormatException)
                {
                    var message = new IDS_INVALID_ENTERED_VALUE(flashJobParameter.DisplayValue, flashJobParameter.Name.DisplayName, flashJobParameter.DataType, flashJobParameter.Value.ToString());

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    // restore old value
                    newValue = flashJobParameter.Value;
                    ret = false;
                }
                catch (OverflowException)
                {
                    var message = new IDS_INVALID_ENTERED_VALUE(flashJobParameter.DisplayValue, flashJobParameter.Name.DisplayName, flashJobParameter.DataType, flashJobParameter.Value.ToString());

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    // restore old value
                    newValue = flashJobParameter.Value;
                    ret = false;
                }
            }
            else
            {
                // ups, this shouldn't happen
                // this case points to a programming error in the COM-Server     

                var message = new IDS_UNKNOWN_DISPLAY_MODE(displayModeFlag.ToString(), flashJobParameter.Name.DisplayName);

                // The display mode matched none of the known flags; the value is kept and the
                // method reports failure.
                messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                // restore old value
                newValue = flashJobParameter.Value;
                ret = false;
            }

            // Now there can still be erorrs in the user input, e.g. when entered value is to big
            // our compare method can only check against the values of the corresponding job paramter element.
            MethodInfo compareMethodInfo = type.GetMethod("CompareTo", new[] { typeof(object) });

            // CompareTo(object) is looked up on the same type. On the built-in numeric types it
            // throws ArgumentException, which arrives as TargetInvocationException, when MinValue
            // or MaxValue is boxed as a different type; the remaining checks are then skipped and
            // newValue is stored as it is.
            if (compareMethodInfo != null)
            {
                try
                {
                    // check for upper Limit, and adjust it if necessary
                    object[] args = { flashJobParameter.MaxValue };
                    // A positive result means newValue is above MaxValue. Example: 300 against a
                    // maximum of 255 gives a positive result, so the value becomes 255 and the
                    // method returns false.
                    int retVal = (Int32)compareMethodInfo.Invoke(newValue, args);

                    if (retVal > 0)
                    {
                        var message = new IDS_VALUE_IS_TOO_LARGE(newValue.ToString(), flashJobParameter.Name.DisplayName, flashJobParameter.MaxValue.ToString());

                        messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                        newValue = flashJobParameter.MaxValue;
                        ret = false;
                    }

                    // chek for lower Limit, and adjust it if necessary
                    args = new object[]{ flashJobParameter.MinValue };
                    // The minimum is compared with the value after any clamping to the maximum.
                    retVal = (Int32)compareMethodInfo.Invoke(newValue, args);

                    if (retVal < 0)
                    {
                        var message = new IDS_VALUE_IS_TOO_SMALL(newValue.ToString(), flashJobParameter.Name.DisplayName, flashJobParameter.MinValue.ToString());

                        messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                        newValue = flashJobParameter.MinValue;
                        ret = false;
                    }
                }
                catch (TargetInvocationException)
                {
                    // if there is a compare, this also be a valid derived type
                    // if the type is not derived, ignore this exception
                }
            }

            // store the converted value
            flashJobParameter.Value = newValue;

            // adapt the display value to a correct value
            ConvertValueToStringByDisplayModeFlag(flashJobParameter);

            // Even when false is returned, the clamped or previous value has already been stored
            // in Value and shown in DisplayValue.
            return ret;
        }

        /// <summary>
        /// For strings, MinValue and MaxValue are lengths. UpdateFlashJobParameters sets both to 0
        /// for T_STRING, and 0 for both turns the check off. Otherwise a length outside the range
        /// shows a warning and rebuilds DisplayValue from the old Value; only text within the range
        /// is copied into Value. Example: with maximum 8 and minimum 2, the 10-character
        /// "ABCDEFGHIJ" is rejected as too long and the old string is shown again.
        /// </summary>
        private bool ConvertStringToString(FlashJobParameter flashJobParameter)
        {
            bool ret = true;
            
            string displayedString = flashJobParameter.DisplayValue;

            int maxStringLenght = Convert.ToInt32(flashJobParameter.MaxValue);
            int minStringLenght = Convert.ToInt32(flashJobParameter.MinValue);
            
            if (maxStringLenght != 0 || minStringLenght != 0)
            {
                // check for too large and to small values
                if ( displayedString.Length > maxStringLenght )
                {
                    var message = new IDS_VALUE_IS_TOO_LARGE_STRING(displayedString, flashJobParameter.Name.DisplayName, flashJobParameter.MaxValue);

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    // Restores the display with the lock held and then puts the lock back to its
                    // previous state, so writing DisplayValue is not read as another edit.
                    ConvertValueToStringByDisplayModeFlagLocked(flashJobParameter);

                    ret = false;
                }
                else if (displayedString.Length < minStringLenght)
                {
                    var message = new IDS_VALUE_IS_TOO_SMALL_STRING(displayedString, flashJobParameter.Name.DisplayName, flashJobParameter.MinValue);

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    ConvertValueToStringByDisplayModeFlagLocked(flashJobParameter);

                    ret = false;
                }
            }

            // in case there is no error we also can assign the Value attribute
            if (ret)
            {
                flashJobParameter.Value = flashJobParameter.DisplayValue;
            }

            return ret;
        }

        /// <summary>
        /// Reads a byte array from text of the form 0x followed by hex digits. Spaces are removed
        /// first, so the "0x01 02 03" form made by ConvertValueToStringByDisplayModeFlag can be
        /// typed back. Non-zero MinValue or MaxValue limit the number of bytes. On success Value
        /// becomes the new array and DisplayValue is rebuilt from it; a digit that cannot be parsed
        /// shows a warning and leaves Value as it was.
        /// </summary>
        private bool ConvertStringToBytefield(FlashJobParameter flashJobParameter)
         {
            bool ret = true;

            // The spaces are removed in DisplayValue itself, so the field changes; the caller's
            // lock keeps that change from being handled as an edit.
            flashJobParameter.DisplayValue = flashJobParameter.DisplayValue.Replace(" ", "");
            string displayedString = flashJobParameter.DisplayValue;


            int signalLength = displayedString.Length;

            // The byte count is (length − 2) / 2 rounded up, so an odd trailing digit counts as a
            // whole byte. Example: "0x0102030" has 9 characters, (9 − 2) / 2 = 3.5, which rounds
            // up to 4 bytes and is then compared with the limits.
            int maxBytefieldLenght = Convert.ToInt32(flashJobParameter.MaxValue);
            int minBytefieldLenght = Convert.ToInt32(flashJobParameter.MinValue);

            // do we have a valid prefix for the hexadecimal value?
            if (signalLength < 2 || !displayedString.StartsWith("0x"))
            {
                // ok, we have a wrong value in the display element
                ConvertValueToStringByDisplayModeFlag(flashJobParameter);

                var message = new IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE(displayedString, flashJobParameter.Name.DisplayName, Reesources.DISPLAY_MODE_HEX, "0x", flashJobParameter.DisplayValue);

                messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                ret = false;
            }            
            else if (maxBytefieldLenght != 0 || minBytefieldLenght != 0)
            {
                // check for too large and to small values
                if (Math.Ceiling(((Double)(signalLength - 2) / 2)) > Convert.ToInt32(flashJobParameter.MaxValue))
                {
                    var message = new IDS_VALUE_IS_TOO_LARGE_STRING(displayedString, flashJobParameter.Name.DisplayName, flashJobParameter.MaxValue);

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    ConvertValueToStringByDisplayModeFlagLocked(flashJobParameter);

                    ret = false;
                }
                else if (Math.Ceiling(((Double)(signalLength - 2) / 2)) < Convert.ToInt32(flashJobParameter.MinValue))
                {
                    var message = new IDS_VALUE_IS_TOO_SMALL_STRING(displayedString, flashJobParameter.Name.DisplayName, flashJobParameter.MinValue);

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    ConvertValueToStringByDisplayModeFlagLocked(flashJobParameter);

                    ret = false;
                }
            }

            if (ret)
            {
                // The prefix is cut off before the digits are split into pairs.
                displayedString = displayedString.Substring(2);

                // The array holds the digit count divided by two, rounded up, so five digits give
                // three bytes.
                var convertedBytefield = new byte[(int)Math.Ceiling((Double)displayedString.Length / 2)];

                try
                {
                    for (int i = 0; i < displayedString.Length; i += 2)
                    {
                        int byteIndex = i / 2;

                        if (convertedBytefield.Length == byteIndex)
                            break;

                        // Digits are taken in pairs from the left, and a single last digit forms
                        // its own byte. Example: "12345" gives 0x12, 0x34 and 0x05.
                        string hexDigits = displayedString.Substring(i, displayedString.Length - i == 1 ? 1 : 2);

                        // A character that is not a hex digit throws FormatException here, and the
                        // catch below runs before Value is assigned, so a partly filled array is
                        // never stored.
                        convertedBytefield[byteIndex] = byte.Parse(hexDigits, NumberStyles.HexNumber);
                    }

                    flashJobParameter.Value = convertedBytefield;
                }
                catch (FormatException)
                {
                    var message = new IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED(flashJobParameter.DisplayValue, flashJobParameter.Value.GetType().Name, flashJobParameter.Value.ToString(), flashJobParameter.Name.DisplayName);

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);
                }

                // Formats from Value, which is the new array after success or the old one after a
                // parse error.
                ConvertValueToStringByDisplayModeFlag(flashJobParameter);
            }

            return ret;
         }


         /// <summary>
         /// Like ConvertValueToStringByDisplayModeFlag, but with lockForUpdate held for the call
         /// and then set back to its previous value, so the DisplayValue write is not taken as a
         /// user edit even outside a locked section.
         /// </summary>
         private void ConvertValueToStringByDisplayModeFlagLocked(FlashJobParameter flashJobParameter)
         {
             bool oldValue = lockForUpdate;
             lockForUpdate = true;
             ConvertValueToStringByDisplayModeFlag(flashJobParameter);
             lockForUpdate = oldValue;
         }

         /// <summary>
         /// The reverse of the parsers above: formats Value into DisplayValue in a form they accept
         /// again. Strings appear unchanged; byte arrays as 0x plus space-separated hex pairs;
         /// floating point and decimal-mode numbers through ToString; hexadecimal mode as 0x plus
         /// upper-case hex, so Int16 -1 shows "0xFFFF"; binary mode as 0b plus base-2 digits.
         /// Binary mode on any other type makes the parameter read-only and shows a placeholder
         /// text instead.
         /// </summary>
         private void ConvertValueToStringByDisplayModeFlag(FlashJobParameter flashJobParameter)
         {
             object value = flashJobParameter.Value;
             DisplayModeFlags displayModeFlag = flashJobParameter.DisplayModeFlags;

             // Strings are dislayed in "native" mode.
             if (value is string)
             {
                 flashJobParameter.DisplayValue = (string)value;

                 return;
             }

            // Bytefields are dislayed hexadecimal.
            if (value is byte[])
            {
                byte[] array = (byte[])(flashJobParameter.Value);
                // BitConverter gives "01-AB-FF" for the bytes 1, 171 and 255, and replacing the
                // dashes gives "0x01 AB FF". An empty array shows as just "0x".
                string convert = BitConverter.ToString(array);
                convert = convert.Replace("-", " ");
                flashJobParameter.DisplayValue = "0x" + convert;

                return;
            }

            // The representation depends on the used flag
            if (displayModeFlag == DisplayModeFlags.NO_FLAGS || displayModeFlag == DisplayModeFlags.DEC_NUMBER ||
                value is double || value is float)
            {
                // When we have a float value we ignore the flag and use the decimal format
                flashJobParameter.DisplayValue = value.ToString();
            }
            else if (displayModeFlag == DisplayModeFlags.HEXADECIMAL)
            {
                // we have a hexavalue
                flashJobParameter.DisplayValue = "0x" + String.Format("{0:X}", value);
            }
            else if (displayModeFlag == DisplayModeFlags.BINARY)
            {
                // we have a binary value
                if (value is Int16 || value is Int32 || value is Int64)
                {
                    // Each signed type uses its own Convert.ToString overload, so a negative value
                    // appears as the two's complement of its own width: Int16 -1 gives sixteen 1
                    // digits and Int32 -1 gives thirty-two.
                    if (value is Int64)
                        flashJobParameter.DisplayValue = "0b" + Convert.ToString((Int64) value, 2);
                    else if (value is Int16)
                        flashJobParameter.DisplayValue = "0b" + Convert.ToString((Int16) value, 2);
                    else
                        flashJobParameter.DisplayValue = "0b" + Convert.ToString((Int32) value, 2);
                }
                else if (value is UInt16 || value is UInt32 || value is UInt64)
                {
                    // Unsigned values go through UInt64 and are reinterpreted as Int64, so values
                    // above Int64.MaxValue keep all 64 bits; UInt64.MaxValue prints as 64 ones.
                    // Leading zeros are not printed, so 5 as UInt16 shows "0b101".
                    flashJobParameter.DisplayValue = "0b" + Convert.ToString(unchecked((Int64) Convert.ToUInt64(value)), 2);
                }
                else
                {
                    var message = new IDS_DISPLAY_MODE_NOT_SUPPORTED(Reesources.DISPLAY_MODE_BINARY, value.GetType().Name, flashJobParameter.Name.DisplayName);

                    messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                    // And we also switch the mode to not supported
                    flashJobParameter.DisplayValue = Reesources.DISPLAY_MODE_NOT_SUPPORTED;
                    // Read-only makes ConvertDisplayValueToObject return early for this parameter,
                    // so the placeholder text is not parsed as a value.
                    flashJobParameter.ReadOnly = true;
                }
            }
            else
            {
                // shouldn't happen
                // this case points to a programming error in the COM-Server          
                var message = new IDS_UNKNOWN_DISPLAY_MODE(displayModeFlag.ToString(), flashJobParameter.Name.DisplayName);

                messageHandlerAdapter.DisplayWarningMessage(message, DialogFormat.OK);

                flashJobParameter.DisplayValue = value.ToString();
            }
        }

        /// <summary>
        /// Closes the window. This button is disabled during a run, and if the window is closed
        /// another way, OnClosing still handles a running job.
        /// </summary>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {            
            Close();
        }

        /// <summary>
        /// Each data block row's button carries its FlashDataBlockItem as Content. Choosing a file
        /// from the dialog, which offers hex and S-record filters, sets that item's FileName, and
        /// FlashDataBlockChanged then copies it to the blocks that share its DataShortName.
        /// </summary>
        private void FlashDataFilesButtonClick(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                var button = (Button)sender;
                var content = button.Content;
                if (content is FlashDataBlockItem)
                {
                    FlashDataBlockItem item = (FlashDataBlockItem)content;
                    
                    var fileDialog = new DSCFileDialogWrapper();
                    fileDialog.CreateFileDialog(true, "Hex and Srecord (*.hex, *.hx, *.s10, *.srec, *.mot)|*.hex;*.hx;*.s10;*.srec;*.mot|Hex (*.hex, *.hx) |*.hex;*.hx|Srecord (*.s10, *.srec, *.mot)|*.s10;*.srec;*.mot|All files (*.*)|*.*|", false, Reesources.GUI_FILE_DIALOG_FLASH);

                    var dialogResult = fileDialog.ShowDialog();
                    if (dialogResult == System.Windows.Forms.DialogResult.OK )
                    {
                        // The List will only contains one entry as MultiSelect is false
                        List<string> nameList = fileDialog.SelectedFiles;

                        // Cancelling the dialog or an empty selection leaves the previous file
                        // name in place.
                        if (nameList.Count > 0)
                        {
                            item.FileName = nameList[0];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same button starts a flash, or aborts it while one is running. Starting asks for
        /// confirmation, locks the selection controls, copies the data blocks and job parameters
        /// into parallel arrays, calls ExecuteFlashSession and starts the polling timer, which
        /// alone reads results and progress from then on. A COMException during the start restores
        /// the controls, asks the device to cancel on the selected link and shows the error.
        /// </summary>
        private void ExecuteButtonClick(object sender, RoutedEventArgs e)
        {
            if (!flashProzessStarted)
            {
                try
                {
                    // Any answer other than Cancel starts the flash.
                    if (messageHandlerAdapter.DisplayWarningMessage(new IDS_FLASH_DLG_WARNING_EXECUTE_FLASH_PRG(), DialogFormat.OKCancel) != DialogResultCode.Cancel)
                    {                        
                        // changed states from execute to cancel
                        executeButton.Content = Reesources.GUI_ABORT;
                        
                        // ===================================================
                        // lock all elements which the user shouldn't interact 
                        // during the flashing process
                        flashTabControl.IsEnabled  = false;
                        logicalLinksComboBox.IsEnabled = false;
                        flashSessionComboBox.IsEnabled = false;
                        flashDataBlockDataGrid.IsEnabled = false;
                        flashJobParameterDataGrid.IsEnabled = false;

                        // Must be cancelled differently
                        cancelButton.IsEnabled = false;

                        // reset progressbar
                        flashProgressBar.Value = 0;

                        // This description is taken from COM object model
                        string llShortName = flashModel.SelectedLogicalLink.ShortName;
                        string fsShortName = flashModel.SelectedFlashSession.ShortName;

                        // Parallel arrays: index i in each array describes the same data block,
                        // and LateBound is passed as 1 or 0.
                        int flashDataBlockCount = flashModel.FlashDataBlocks.Count;
                        string[] flashDataBlockShortNames = new string[flashDataBlockCount];
                        string[] flashDataBlockFileNames = new string[flashDataBlockCount];
                        int[] flashDataBlockLateBoundStates = new int[flashDataBlockCount];

                        // The job parameter arrays are filled the same way and carry the typed
                        // Value, not the display text.
                        int jobParameterCount = flashModel.FlashJobParameters.Count;
                        string[] jobParameterShortNames = new string[jobParameterCount];
                        string[] jobParameterShortPaths = new string[jobParameterCount];
                        object[] jobParameterValues = new object[jobParameterCount];

                        bool startComuication = flashModel.FlashJobStartCommunication;

                        // Results of an earlier run are dropped here, while their text remains in
                        // the box and is kept in oldOutPutText below.
                        intermediateResults.Clear();
                        
                        // reset states
                        flashProzessStarted = true;
                        flashSessionAborted = false;

                        for (int i = 0; i < flashDataBlockCount; i++)
                        {
                            FlashDataBlockItem item = flashModel.FlashDataBlocks[i];

                            flashDataBlockShortNames[i] = item.ShortName;
                            flashDataBlockFileNames[i] = item.FileName;
                            flashDataBlockLateBoundStates[i] = item.LateBound ? 1 : 0;
                        }

                        for (int i = 0; i < jobParameterCount; i++)
                        {
                            FlashJobParameter item = flashModel.FlashJobParameters[i];

                            jobParameterShortNames[i] = item.Name.ShortName;
                            jobParameterShortPaths[i] = item.Path.ShortName;

                            jobParameterValues[i] = item.Value;
                        }

                        // call execute method
                        diagDeviceFlashEcu.ExecuteFlashSession(llShortName, fsShortName, flashDataBlockCount, flashDataBlockShortNames, flashDataBlockFileNames, flashDataBlockLateBoundStates, jobParameterCount, jobParameterShortNames, jobParameterShortPaths, jobParameterValues, startComuication);

                        // Start time and previous text are saved only after ExecuteFlashSession
                        // returned, so a start that throws changes neither of them.
                        flashProzessStartedTime = DateTime.Now;
                        
                        oldOutPutText = outputTextBox.Text;

                        // establish interval timer
                        timer.Tick -= FlashProgrammingUpdateTimerTick;
                        // Together with the removal just before it, this keeps exactly one
                        // subscription over repeated runs, so the handler runs once per interval.
                        timer.Tick += FlashProgrammingUpdateTimerTick;

                        // 50 milliseconds gives about twenty polls per second.
                        timer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                        timer.Start();
                    }
                }
                catch (COMException comException)
                {
                    // ups some problems while calling execute 
                    var message = new IDS_EXECUTE_FLASH_SESSION(messageHandlerAdapter.GetComExceptionMessage(comException));
                    
                    // changed states from  cancel to execute
                    executeButton.Content = Reesources.GUI_FLASH_ECU_EXECUTE;

                    // unlock all elements after flashing process 
                    flashTabControl.IsEnabled = true;
                    logicalLinksComboBox.IsEnabled = true;
                    flashSessionComboBox.IsEnabled = true;
                    flashDataBlockDataGrid.IsEnabled = true;
                    flashJobParameterDataGrid.IsEnabled = true;
                    cancelButton.IsEnabled = true;

                    // reset states
                    flashProzessStarted = false;
                    // The flag and timer are reset so that a later click starts a new run instead
                    // of aborting.
                    timer.Stop();

                    // because there is a problem we try to cancel the session
                    diagDeviceFlashEcu.CancelFlashJob(flashModel.SelectedLogicalLink.ShortName);
                    
                    // Dsiplay the error
                    messageHandlerAdapter.DisplayErrorMessage(message);
                }
            }
            else
            {                
                // While a run is active the button acts as abort; the result of CancelFlashJob is
                // not needed here.
                CancelFlashJob();
            }
        }

        /// <summary>
        /// Asks the user to confirm the abort. If confirmed while a flash is running, it writes an
        /// aborted line with the last shown elapsed time, restores the controls, stops the timer
        /// and asks the device to cancel on the selected link. Returns true when the dialog was
        /// reset, even if the device refused the cancel. Returns false when the user chose Cancel
        /// or no flash was running, which OnClosing uses to keep the window open.
        /// </summary>
        private bool CancelFlashJob()
        {
            // display the warning to cancel flashing process
            if (messageHandlerAdapter.DisplayWarningMessage(new IDS_FLASH_DLG_WARNING_CANCEL_FLASH_PROCESS(), DialogFormat.OKCancel) != DialogResultCode.Cancel && flashProzessStarted)
            {
                // append time information
                outputTextBox.Text += "\n" + string.Format(Reesources.GUI_FLASH_SESSION_ABORTED, elapsedTimeLabel.Content);
                
                // scroll to carrat
                outputTextBox.ScrollToEnd();

                // changed states from  cancel to execute
                executeButton.Content = Reesources.GUI_FLASH_ECU_EXECUTE;

                // unlock all elements after flashing process 
                flashTabControl.IsEnabled = true;
                logicalLinksComboBox.IsEnabled = true;
                flashSessionComboBox.IsEnabled = true;
                flashDataBlockDataGrid.IsEnabled = true;
                flashJobParameterDataGrid.IsEnabled = true;
                cancelButton.IsEnabled = true;

                // reset states
                flashProzessStarted = false;
                timer.Stop();

                // try to cancel the session
                try
                {
                    diagDeviceFlashEcu.CancelFlashJob(flashModel.SelectedLogicalLink.ShortName);
                    // Set only when the device accepted the cancel; the timer is already stopped
                    // at this point.
                    flashSessionAborted = true;
                }
                catch (COMException)
                {
                    // ups per chance it is already cancelled
                    var message = new IDS_CANCEL_FLASH_SESSION();

                    messageHandlerAdapter.DisplayErrorMessage(message);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Each tick polls the device twice: first for new result lines, which are timestamped and
        /// added to the output, then for a progress value. Progress of 100 or more ends the run
        /// with a finished or aborted line. A COMException in either call also ends it: the second
        /// writes a failure line to the output box, the first is only reported through
        /// HandleComException. Each end restores the controls, clears flashProzessStarted and stops
        /// the timer.
        /// </summary>
        void FlashProgrammingUpdateTimerTick(object sender, EventArgs e)
        {
            bool error = false;

            // get intermediate results
            try
            {
                // This local hides the field of the same name, so the field is reached through
                // this.intermediateResults below.
                IStrings intermediateResults;
                diagDeviceFlashEcu.GetFlashIntermediateResults(out intermediateResults);
                
                // Every line fetched in one tick gets the time of this tick, not the time the
                // device produced it.
                DateTime now = DateTime.Now;
                int j = intermediateResults.Count;

                // every resultstring should start with a time info
                for (int i = 0; i < j; i++)
                {
                    // Example: at 14:05:09 a result "Erase done" is stored as "14:05:09 Erase
                    // done".
                    this.intermediateResults.Add(string.Format("{0:00}:{1:00}:{2:00} {3}", now.Hour, now.Minute, now.Second,
                                                               intermediateResults.Item(i)));
                }

                // update outputted message with new results
                UpdateMessageTextBox();
            }
            catch (COMException comException)
            {
                // ups, an error happened, switch out
                messageHandlerAdapter.HandleComException(comException, "GetFlashIntermediateResults");
                error = true;
            }

            // get current progress
            if (!error)
            {
                try
                {
                    int flashProgressInfo;
                    // Used as a percentage: it goes straight to the progress bar, and 100 or more
                    // ends the run.
                    diagDeviceFlashEcu.GetFlashProgressInfo(out flashProgressInfo);

                    // update progress bar
                    flashProgressBar.Value = flashProgressInfo;

                    // update elapsed time
                    var diff = DateTime.Now - flashProzessStartedTime;
                    // Only hours, minutes and seconds are shown, so a run longer than a day wraps:
                    // 25 hours shows as 01:00:00.
                    elapsedTimeLabel.Content = String.Format("{0:00}:{1:00}:{2:00}", diff.Hours, diff.Minutes, diff.Seconds);

                    // is flashing session finished
                    if (flashProgressInfo >= 100)
                    {
                        // changed states from  cancel to execute
                        executeButton.Content = Reesources.GUI_FLASH_ECU_EXECUTE;

                        // unlock all elements after flashing process 
                        flashTabControl.IsEnabled = true;
                        logicalLinksComboBox.IsEnabled = true;
                        flashSessionComboBox.IsEnabled = true;
                        flashDataBlockDataGrid.IsEnabled = true;
                        flashJobParameterDataGrid.IsEnabled = true;
                        cancelButton.IsEnabled = true;

                        // reset states
                        flashProzessStarted = false;                       
                        timer.Stop();

                        // append time information
                        if (!flashSessionAborted)
                        {
                            // This line is appended after UpdateMessageTextBox ran, so the next
                            // run keeps it in oldOutPutText.
                            outputTextBox.Text += "\n" + string.Format(Reesources.GUI_FLASH_SESSION_FINISHED, elapsedTimeLabel.Content);
                        }
                        else
                        {
                            outputTextBox.Text += "\n" + string.Format(Reesources.GUI_FLASH_SESSION_ABORTED, elapsedTimeLabel.Content);
                        }
                    }
                }
                catch(COMException comException)
                {
                    // ups, session wasn't successfull, switch out
                    
                    // changed states from  cancel to execute
                    executeButton.Content = Reesources.GUI_FLASH_ECU_EXECUTE;

                    // unlock all elements after flashing process 
                    flashTabControl.IsEnabled = true;
                    logicalLinksComboBox.IsEnabled = true;
                    flashSessionComboBox.IsEnabled = true;
                    flashDataBlockDataGrid.IsEnabled = true;
                    flashJobParameterDataGrid.IsEnabled = true;
                    cancelButton.IsEnabled = true;

                    // reset states
                    flashProzessStarted = false;                       
                    // A failed progress query ends the run here; the results already shown stay in
                    // the box.
                    timer.Stop();

                    // append error information
                    outputTextBox.Text += "\n" + string.Format(Reesources.GUI_FLASH_SESSION_FAILED, messageHandlerAdapter.GetComExceptionMessage(comException));
                }
            }

            // in case of other errors => switch out
            if (error)
            {
                // changed states from  cancel to execute
                executeButton.Content = Reesources.GUI_FLASH_ECU_EXECUTE;

                // unlock all elements after flashing process 
                flashTabControl.IsEnabled = true;
                logicalLinksComboBox.IsEnabled = true;
                flashSessionComboBox.IsEnabled = true;
                flashDataBlockDataGrid.IsEnabled = true;
                flashJobParameterDataGrid.IsEnabled = true;
                cancelButton.IsEnabled = true;

                // reset states
                flashProzessStarted = false;
                timer.Stop();
            }
        }

        /// <summary>
        /// Rebuilds the whole output box on each tick rather than appending: the text saved at
        /// start, a blank line, the job parameter heading, one "Name: DisplayValue" line per
        /// parameter, a blank line, and then every result line collected so far in this run.
        /// </summary>
        private void UpdateMessageTextBox()
        {
            // create Stringbuilder
            var messageStringBuilder = new StringBuilder(1000);

            // create informations about session
            messageStringBuilder.AppendLine(oldOutPutText + "\n");
            messageStringBuilder.AppendLine(Reesources.STRING_FLASH_JOB_PARAMETER);
            messageStringBuilder.AppendLine(string.Empty);

            // create information about selected job parameters as configured before execution of the flashing process
            for (int i = 0, j = flashModel.FlashJobParameters.Count; i < j; i++)
            {
                FlashJobParameter flashJobParameter = flashModel.FlashJobParameters[i];
                messageStringBuilder.AppendLine(flashJobParameter.Name.DisplayName + ": " + flashJobParameter.DisplayValue);
            }

            messageStringBuilder.AppendLine(string.Empty);

            // add output from the COM-Server
            int resultCount = this.intermediateResults.Count;

            for (int i = 0; i < resultCount; i++)
            {
                messageStringBuilder.AppendLine(this.intermediateResults[i]);
            }

            // Sets black text, replacing whatever colour the box had before the run.
            outputTextBox.Foreground = Brushes.Black;
            outputTextBox.Text = messageStringBuilder.ToString();

            outputTextBox.ScrollToEnd();
        }

        #endregion

        #region GUI-Updates

        /// <summary>
        /// Copies the device's answer on whether the flash job includes starting communication into
        /// the model; ExecuteButtonClick later passes it back as the last argument of
        /// ExecuteFlashSession. On a COM failure the error is reported and the model value is left
        /// as it was.
        /// </summary>
        private bool UpdateOptions()
        {
            bool isStartIncluded = false;

            try
            {
                diagDeviceFlashEcu.HasFlashJobInludeStartCommunication(out isStartIncluded);
            }
            catch (COMException comException)
            {
                messageHandlerAdapter.HandleComException(comException, "HasFlashJobInludeStartCommunication");

                return false;
            }

            flashModel.FlashJobStartCommunication = isStartIncluded;

            return true;
        }

        /// <summary>
        /// Fills LogicalLinks from the device and selects the entry whose short name equals the
        /// device's active link. The arrays are read up to numberOfLogicalLinks, so that count must
        /// not exceed their lengths. On a COM error or zero links it shows an error, disables the
        /// link, session, tab and execute controls and returns false, which stops the cascade in
        /// InitFlashModel.
        /// </summary>
        private bool UpdateLogicalLinks()
        {
            int numberOfLogicalLinks;
            string[] logicaLinkNames;
            string[] logicaLinkDisplayNames;
            string activeLogicalLinkName;

            try
            {
                diagDeviceFlashEcu.GetLogicalLinkNames(out numberOfLogicalLinks, out logicaLinkNames, out logicaLinkDisplayNames, out activeLogicalLinkName);
            }
            catch (COMException comException)
            {
                var message = new IDS_FLASH_DIALOG_GET_LL();

                messageHandlerAdapter.DisplayErrorMessage(message);
                messageHandlerAdapter.HandleComException(comException, "GetLogicalLinkNames");

                // deactivate all elements
                logicalLinksComboBox.IsEnabled = false;
                flashSessionComboBox.IsEnabled = false;
                flashTabControl.IsEnabled = false;
                executeButton.IsEnabled = false;

                return false;
            }         

            // load logical links
            var flashItems = flashModel.LogicalLinks;

            // The list is cleared before being refilled; if no short name matches the active link,
            // SelectedLogicalLink keeps the value it had before.
            flashItems.Clear();
            for (int i = 0; i < numberOfLogicalLinks; i++)
            {
                var item = new FlashItem { ShortName = logicaLinkNames[i], DisplayName = logicaLinkDisplayNames[i], Description = string.Empty };

                flashItems.Add(item);

                // handle active logical link
                if (item.ShortName.Equals(activeLogicalLinkName))
                {
                    flashModel.SelectedLogicalLink = item;
                }
            }

            // in case there there are not available logical links we can't flash
            if (numberOfLogicalLinks == 0)
            {
                var message = new IDS_FLASH_DLG_NO_LL_SELECTED();

                messageHandlerAdapter.DisplayErrorMessage(message);

                // deactivate all elements
                logicalLinksComboBox.IsEnabled = false;
                flashSessionComboBox.IsEnabled = false;
                flashTabControl.IsEnabled = false;
                executeButton.IsEnabled = false;

                return false;
            }

            logicalLinksComboBox.IsEnabled = true;
            flashSessionComboBox.IsEnabled = true;
            flashTabControl.IsEnabled = true;
            executeButton.IsEnabled = true;

            return true;
        }

        /// <summary>
        /// Fetches the sessions for the selected logical link and selects the device's active one
        /// by short name. The controls are enabled before the list is refilled. Zero sessions or a
        /// COM error disables them, shows an error and returns false without clearing the old
        /// session list.
        /// </summary>
        private bool UpdateFlashSession()
        {
            int numberOfFlashSessions;
            string[] flashSessionShortNames;
            string[] flashSessionDisplayNames;
            string[] flashSessionDescritions;
            string activeFlashSessionName;
            // Needs a selected logical link; a null selection throws here, and the calling
            // handlers report that as the generic update error.
            string selectedLogicalLink = flashModel.SelectedLogicalLink.ShortName;

            try
            {
                diagDeviceFlashEcu.GetFlashSessionsForLogicalLink(selectedLogicalLink, out numberOfFlashSessions, out flashSessionShortNames, out flashSessionDisplayNames, out flashSessionDescritions, out activeFlashSessionName);
            }
            catch (COMException comException)
            {
                var message = new IDS_FLASH_DIALOG_GET_FS();
                messageHandlerAdapter.DisplayErrorMessage(message);
                messageHandlerAdapter.HandleComException(comException, "GetFlashSessionsForLogicalLink");

                // deactivate all elements
                flashSessionComboBox.IsEnabled = false;
                flashTabControl.IsEnabled = false;
                executeButton.IsEnabled = false;

                return false;
            }

            // are there any session we can use?
            if (numberOfFlashSessions == 0)
            {
                var message = new IDS_FLASH_DLG_NO_SESSION_FOR_LL();

                messageHandlerAdapter.DisplayErrorMessage(message);

                flashSessionComboBox.IsEnabled = false;
                flashTabControl.IsEnabled = false;
                executeButton.IsEnabled = false;

                return false;
            }

            flashSessionComboBox.IsEnabled = true;
            flashTabControl.IsEnabled = true;
            executeButton.IsEnabled = true;

            // load all flash sessions
            var flashItems = flashModel.FlashSessions;

            flashItems.Clear();
            for (int i = 0; i < numberOfFlashSessions; i++)
            {
                var item = new FlashItem { ShortName = flashSessionShortNames[i], DisplayName = flashSessionDisplayNames[i], Description = flashSessionDescritions[i] };

                flashItems.Add(item);

                // handle active flash session
                if (item.ShortName.Equals(activeFlashSessionName))
                {
                    flashModel.SelectedFlashSession = item;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the data block rows for the selected link and session, one FlashDataBlockItem
        /// per entry with its file name, DataShortName and late-bound flag (non-zero means true).
        /// On a COM error or no data it clears both grids, because parameters of the old session no
        /// longer apply, and returns false.
        /// </summary>
        private bool UpdateFlashDataBlocks()
        {
            int numberOfFlashData;
            string[] flashDataShortNames;
            string[] flashDataDisplayNames;
            string[] flashDataFileNames;
            string[] flashDataDataShortNames;
            int[] flashDataLateBoundStatuses;
            string selectedLogicalLink = flashModel.SelectedLogicalLink.ShortName;
            string selectedFlashSession = flashModel.SelectedFlashSession.ShortName;

            try
            {
                diagDeviceFlashEcu.GetFlashDataForFlashSession(selectedLogicalLink, selectedFlashSession, out numberOfFlashData, out flashDataShortNames, out flashDataDisplayNames, out flashDataFileNames, out flashDataDataShortNames, out flashDataLateBoundStatuses);
            }
            catch (COMException comException)
            {
                var message = new IDS_FLASH_DIALOG_GET_DATABLOCKS();
                messageHandlerAdapter.DisplayErrorMessage(message);
                messageHandlerAdapter.HandleComException(comException, "GetFlashDataForFlashSession");

                // deactivate all elements
                flashTabControl.IsEnabled = false;
                executeButton.IsEnabled = false;

                // clear data grids
                flashModel.FlashDataBlocks.Clear();
                flashModel.FlashJobParameters.Clear();

                return false;
            }

            //are there any flashdata elements?
            if (numberOfFlashData == 0)
            {
                var message = new IDS_FLASH_DLG_NO_FLASHDATA_FOR_SESSION();

                messageHandlerAdapter.DisplayErrorMessage(message);

                // deactivate all elements
                flashTabControl.IsEnabled = false;
                executeButton.IsEnabled = false;

                // clear data grids
                flashModel.FlashDataBlocks.Clear();
                flashModel.FlashJobParameters.Clear();

                return false;
            }

            // activate all elements
            flashTabControl.IsEnabled = true;
            executeButton.IsEnabled = true;

            // load all flash data elements
            flashModel.FlashDataBlocks.Clear();
            for (int i = 0; i < numberOfFlashData; i++)
            {
                var item = new FlashDataBlockItem()
                    {
                        ShortName = flashDataShortNames[i],
                        DisplayName = flashDataDisplayNames[i],
                        FileName = flashDataFileNames[i],
                        DataShortName = flashDataDataShortNames[i],
                        LateBound = flashDataLateBoundStatuses[i] != 0 };

                // Subscribed after the initializer has set FileName, so the first values do not
                // start the file name sync in FlashDataBlockChanged.
                item.PropertyChanged += FlashDataBlockChanged;

                flashModel.FlashDataBlocks.Add(item);
            }
            return true;
        }

        /// <summary>
        /// Asks the device for the parameter set of the selected link and session and rebuilds the
        /// grid from the answer. With reload false it sends zero parameters and gets defaults; with
        /// reload true it sends every current short name, path and typed Value, so the device can
        /// work out parameters that depend on them. All old FlashJobParameter objects are replaced,
        /// each new one is formatted for display, and the grid keeps the selected index or moves to
        /// the last row if the list got shorter.
        /// </summary>
        private bool UpdateFlashJobParameters(bool reload)
        {
            var selectedLogicalLink = flashModel.SelectedLogicalLink.ShortName;
            var selectedFlashSession = flashModel.SelectedFlashSession.ShortName;
            var flashJobParameters = flashModel.FlashJobParameters;
            int flashJobParameterCount = 0;
            if (reload)
            {
                flashJobParameterCount = flashModel.FlashJobParameters.Count;
            }

            var shortNames = new string[flashJobParameterCount];
            var shortPaths = new string[flashJobParameterCount];
            var values = new object[flashJobParameterCount];

            // Saved before the rebuild so the same row can be selected again afterwards.
            int selectedIndex = flashJobParameterDataGrid.SelectedIndex;

            IDSRequestParameters requestParameters;
            
            // in case of reloading, we first need to establish all entered values to call 
            // the COM objects method "RequestParametersChanged" correctly 
            if (reload)
            {
                for (int i = 0; i < flashJobParameterCount; i++)
                {
                    var jobParamete = flashJobParameters[i];

                    shortNames[i] = jobParamete.Name.ShortName;
                    shortPaths[i] = jobParamete.Path.ShortName;
                    values[i] = jobParamete.Value;
                }                
            }

            try
            {
                // get the job parameter description from the device object
                diagDeviceFlashEcu.RequestParametersChanged(selectedLogicalLink, selectedFlashSession, flashJobParameterCount, shortNames, shortPaths, values, out requestParameters);

                // switch on the ability to configure flashdata and jobparameters 
                flashTabControl.IsEnabled = true;
                executeButton.IsEnabled = true;
            }
            catch (COMException)
            {
                var message = new IDS_FLASH_DIALOG_GET_PARAMETER();

                messageHandlerAdapter.DisplayErrorMessage(message);

                // switch off the ability to configure flashdata and jobparameters 
                flashTabControl.IsEnabled = false;
                executeButton.IsEnabled = false;

                // clear data grids
                flashModel.FlashDataBlocks.Clear();
                flashModel.FlashJobParameters.Clear();

                return false;
            }

           // The old rows are removed only after the device answered; on a COM error both grids
           // are cleared instead.
           int count = requestParameters.Count;
           flashJobParameters.Clear();


           // read the job paramters from the device object
           for (int i = 0; i < count; i++)
           {
               IDSRequestParameter reqPara = requestParameters.Item(i);
               var item = new FlashJobParameter(messageHandlerAdapter);

               item.Name.ShortName = reqPara.ShortName;
               item.Name.DisplayName = reqPara.DisplayName;
               item.Name.Description = reqPara.Description;

               item.Path.ShortName = reqPara.ShortPath;
               item.Path.DisplayName = reqPara.DisplayPath;
               item.Path.Description = string.Empty;

               // DataType keeps the enum name for warning texts; the typed value itself comes from
               // reqPara.Value below.
               var type = reqPara.ParameterType;
               item.DataType = type.ToString();
               item.ReadOnly = reqPara.ReadOnly != 0;

               var max = reqPara.Max;
               var min = reqPara.Min;

               // Strings and FlexRay buffers get 0 as both minimum and maximum, which the string
               // and byte-field checks treat as no limit. Other types get a shown range such as
               // "[0, 255]" and typed limits for clamping.
               if (type == tagDataTypes.T_STRING || type == tagDataTypes.T_FLEXRAY_BUFFER)
               {
                   item.Range = String.Empty;
                   item.MinValue = 0;
                   item.MaxValue = 0;
               }
               else
               {
                   item.Range = "[" + min + ", " + max + "]";
                   item.MinValue = min;
                   item.MaxValue = max;
               }

               var displayMode = reqPara.DisplayMode;
               item.DisplayModeFlags = displayMode;
               item.Unit = reqPara.Unit;

               var argList = reqPara.RequestParameterOptions;
               int argCount = argList.Count;

               // clear existing values
               item.Values.Clear();
               // Each option offered by the device becomes one entry in item.Values, in the
               // device's order.
               for (int j = 0; j < argCount; j++)
               {
                   IDSRequestParameterOption reqParaOp = argList.Item(j);
                   object opVal = reqParaOp.Value;

                   // a value consists of a variant value and a description (which is optional)
                   item.Values.Add(opVal);
               }

               // The runtime type of this value later decides how edits are parsed in
               // ConvertDisplayValueToObject.
               object parameterValue = reqPara.Value;

               // boolean is a special case, because it must be displayed as a list with entries true and false,
               if (parameterValue is bool)
               {
                   // so we append false and true here 
                   item.Values.Add(true);
                   item.Values.Add(false);                    
               }

               // Value is set before PropertyChanged is subscribed, so filling the row does not
               // call FlashJobParameterChanged.
               item.Value = parameterValue;

               item.PropertyChanged += FlashJobParameterChanged;

               flashJobParameters.Add(item);
           }

           // we have read the job paramters as objects, now we have to convert it to like we want to display it
           foreach (FlashJobParameter jobParameter in flashJobParameters)
           {
               // Formatting runs after all rows exist; each caller of this method holds
               // lockForUpdate, so the DisplayValue writes are not handled as edits.
               ConvertValueToStringByDisplayModeFlag(jobParameter);
           }

           // Example: row 5 was selected and the new list has 3 rows, so row 2 is selected; an
           // empty list gives -1, which means no selection.
           if (flashJobParameterDataGrid.Items.Count - 1  < selectedIndex)
           {
               flashJobParameterDataGrid.SelectedIndex = flashJobParameterDataGrid.Items.Count - 1;
           } 
           else 
           {
               flashJobParameterDataGrid.SelectedIndex = selectedIndex;
           }
            
            return true;
        }

        #endregion

        #region Help

        void HelpButtonClick(object sender, RoutedEventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Opens the help contents for this window through the IHelpManager service, passing the
        /// window handle as owner. Only COM errors are caught, and they are reported under the name
        /// GetService.
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                var helpManager = ServiceProviderHelper.GetService<IHelpManager>();
                var windowInteropHelper = new WindowInteropHelper(this);
                // The handle exists only once the window has been shown; before that
                // WindowInteropHelper returns IntPtr.Zero.
                IntPtr handle = windowInteropHelper.Handle;
                // HELP_ID is the help file's path; the Contents command opens it at its start.
                helpManager.DisplayHelp(Reesources.HELP_ID, 0, HelpCommands.Contents, handle.ToInt32());
            }
            catch (COMException comException)
            {
                messageHandlerAdapter.HandleComException(comException, "GetService");
            }
        }

        #endregion

        // Called when this window will be closed.
        void OnClosing(object sender, CancelEventArgs e)
        {
            // an active flashing process should be aborted
            if (flashProzessStarted)
            {
                // Declining the abort keeps the window open by setting e.Cancel. A confirmed abort
                // has already stopped the timer, so the Stop below has no further effect then.
                if (!CancelFlashJob())
                {
                    e.Cancel = true;
                    return;
                }
                
                timer.Stop();
            }            
        }

        /// <summary>
        /// Works for any DataGrid it is attached to, not only the data block grid.
        /// </summary>
        void FlashDataBlockDataGridLostFocus(object sender, RoutedEventArgs e)
        {
            var grid = sender as DataGrid;
            if (grid != null)
            {
                // Clearing the selection leaves no row highlighted once focus moves elsewhere.
                grid.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// The event handler for a key down.
        /// </summary>
        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                // Marked as handled so the key press is not routed further before the help opens.
                e.Handled = true;
                ShowHelp();
            }
        }

        /// <summary>
        /// The evenyhandler for double click on textbox.
        /// </summary>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var text = sender as TextBox;
            if (text != null)
            {
                text.SelectAll();
            }
        }

        //
        // Grid-- style implementation
        //

        /// <summary>
        /// The event handler for get keyboard focus.
        /// </summary>
        private void GridSplitterGotFocus(object sender, RoutedEventArgs e)
        {
            var splitter = sender as GridSplitter;
            if (splitter != null)
            {
                // The red background marks the splitter that has keyboard focus;
                // GridSplitterLostFocus sets it back to the system dark colour.
                splitter.Background = Brushes.Red;
            }
        }

        /// <summary>
        /// The event handler for lose keyboard focus.
        /// </summary>
        private void GridSplitterLostFocus(object sender, RoutedEventArgs e)
        {
            var splitter = sender as GridSplitter;
            if (splitter != null)
            {
                splitter.Background = SystemColors.ControlDarkBrush;
            }
        }
    }
}
