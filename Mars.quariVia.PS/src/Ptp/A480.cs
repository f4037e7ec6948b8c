/*
 * Sets up one camera model: a table of exposure, image and flash settings, and a way to drive the
 * lens zoom to a requested step through a Lua script run over PTP. init_parameters builds a
 * ParametersData that pairs each display label with the numeric code the camera uses.
 * set_zoom_from_params is an iterator: it starts the script, then yields wake-up times while it
 * polls the script output for a unique token. It calls CameraVoidModification on the shared
 * parameters only after the script has printed that token.
 */
using System;
using System.Collections.Generic;
using Mars.Common.Exeptions;

namespace Mars.quariVia.PS.Ptp
{
    internal class A480 : CameraBase
    {
        public const int VendorId = 0x04a9;
        public const int ProductId = 0x31bf;

        public A480(PTP ptp, ParametersData pd) : base(ptp, pd){}
        
        /// <summary>
        /// The codes are not contiguous (resolution skips 5, white balance skips 6, focusing zone
        /// skips 2 and 4), so a code cannot be used as a list index.
        /// </summary>
        public static ParametersData init_parameters()
        {
            var parameters = new ParametersData();

            parameters.MeteringTypeList.AddParameter("Evaluative", 0);
            parameters.MeteringTypeList.AddParameter("Spot", 1);
            parameters.MeteringTypeList.AddParameter("Center", 2);

            parameters.ResolutionList.AddParameter("Large (3648x2736)", 0);
            parameters.ResolutionList.AddParameter("Medium 1 (2816x2112)", 1);
            parameters.ResolutionList.AddParameter("Medium 2 (2272x1704)", 2);
            parameters.ResolutionList.AddParameter("Medium 3 (1600x1200)", 3);
            parameters.ResolutionList.AddParameter("Small (640x480)", 4);
            parameters.ResolutionList.AddParameter("Date Stamp (1600x1200)", 6);

            parameters.ImageQualityList.AddParameter("Superfine", 0);
            parameters.ImageQualityList.AddParameter("Fine", 1);
            parameters.ImageQualityList.AddParameter("Normal", 2);

            parameters.WhiteBalanceList.AddParameter("Auto", 0);
            parameters.WhiteBalanceList.AddParameter("Day Light", 1);
            parameters.WhiteBalanceList.AddParameter("Cloudy", 2);
            parameters.WhiteBalanceList.AddParameter("Tungsten", 3);
            parameters.WhiteBalanceList.AddParameter("Fluorescent", 4);
            parameters.WhiteBalanceList.AddParameter("Fluorescent H", 5);
            parameters.WhiteBalanceList.AddParameter("Custom", 7);

            // Except for Auto, which is 0, each ISO code is the speed value itself.
            parameters.ISOSpeedList.AddParameter("Auto", 0);
            parameters.ISOSpeedList.AddParameter("ISO 80", 80);
            parameters.ISOSpeedList.AddParameter("ISO 100", 100);
            parameters.ISOSpeedList.AddParameter("ISO 200", 200);
            parameters.ISOSpeedList.AddParameter("ISO 400", 400);
            parameters.ISOSpeedList.AddParameter("ISO 800", 800);
            parameters.ISOSpeedList.AddParameter("ISO 1600", 1600);

            parameters.FocusingZoneList.AddParameter("Normal", 0);
            parameters.FocusingZoneList.AddParameter("Macro", 1);
            parameters.FocusingZoneList.AddParameter("Infinity", 3);
            parameters.FocusingZoneList.AddParameter("Super Macro", 5);

            parameters.FlashModeList.AddParameter("Auto", 0);
            parameters.FlashModeList.AddParameter("On", 1);
            parameters.FlashModeList.AddParameter("Off", 2);

            parameters.MaxZoom = 6;

            return parameters;
        }

        /// <summary>
        /// Each yielded DateTime is about 100 ms ahead of the current time, for the caller to use
        /// as the next time to resume enumeration; enumerating to the end completes the zoom
        /// change.
        /// </summary>
        public override IEnumerable<DateTime> set_zoom_from_params()
        {
            // The uint is written into the script as the target zoom step {0}.
            uint pos = (uint)parameters.Zoom_Camera;
            
// mars_set_zoom holds zoom_in or zoom_out until get_zoom reaches the target. After 400 ms of
// settling, one click corrects any overshoot, and the loop retries until the zoom matches exactly.
// Only then is the token printed and the script exits.
string script =@"
                function mars_set_zoom(np)
                    if (get_zoom() < np) then
                        press('zoom_in')
                        while (get_zoom() < np) do
                            i = 0
                        end
                        release('zoom_in')
                    else
                        if (get_zoom() > np) then
                            press('zoom_out'); 
                            while (get_zoom() > np) do
                                i = 0
                            end
                            release('zoom_out')
                        end
                    end
                end

                v = {0}
                
                mars_set_zoom(v)
                sleep(400)

                if get_zoom() > v then
                    click('zoom_out')
                end

                if get_zoom() < v then
                    click('zoom_in')
                end

                while (get_zoom() ~= v) do
                    sleep(400)
                    mars_set_zoom(v)
                end
                
                cls()
                print('{1}')
                exit_alt()
                ";

            DateTime tnow = DateTime.Now;
            // The file-time tick count differs between calls, so output left over from an earlier
            // script cannot match this run.
            string token = tnow.ToFileTime().ToString();

            // string.Format fills {0} with pos and {1} with the token.
            m_ptp.exec_lua(string.Format(script, pos, token));

            string s = "";
            int i = 0;
            // The output is read after each yield. The i++ check throws on the 52nd read, about
            // 5.2 seconds in, before that read is tested against the token.
            do
            {
                yield return DateTime.Now + new TimeSpan(0, 0, 0, 0, 100);
                s = m_ptp.get_script_output();
                if (i++ > 50)
                    throw new MarsException("ZOOM timeout");
            } while (s.StartsWith(token) == false);

            // This is reached only once the output starts with this call's token.
            parameters.CameraVoidModification();
        }
    }
}
