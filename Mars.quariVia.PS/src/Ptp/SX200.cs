/*
 * Drives one camera model by sending Lua scripts through the inherited PTP object and reading back
 * what they print. init_parameters builds the selectable settings with their numeric codes.
 * load_params runs one query script and copies the printed values into the shared ParametersData.
 * set_zoom_from_params moves the zoom to the level stored there. Zoom levels in ParametersData are
 * the camera's raw zoom divided by five, and the zoom routine is an iterator that advances only
 * while its caller keeps enumerating it.
 */
using System;
using System.Collections.Generic;
using Mars.Common.Exeptions;
using Mars.Common.Logging;
using System.Threading;


namespace Mars.quariVia.PS.Ptp {
    class SX200 : CameraBase {

        public const int VendorId = 0x04A9;
        public const int ProductId = 0x31C0;
        public SX200(PTP ptp, ParametersData pd)
            : base(ptp, pd) {
            preview_frame_timeout = TimeSpan.FromMilliseconds(80);
        }

        public static ParametersData init_parameters() {
            ParametersData parameters = new ParametersData();

            parameters.MeteringTypeList.AddParameter("Evaluative", 0);
            parameters.MeteringTypeList.AddParameter("Spot", 1);
            parameters.MeteringTypeList.AddParameter("Center", 2);

            parameters.ResolutionList.AddParameter("Large (4000x3000)", 0);
            parameters.ResolutionList.AddParameter("Medium 1 (3264x2448)", 1);
            parameters.ResolutionList.AddParameter("Medium 2 (2592x1944)", 2);
            parameters.ResolutionList.AddParameter("Medium 3 (1600x1200)", 3);
            parameters.ResolutionList.AddParameter("Small (640x480)", 4);

            parameters.ImageQualityList.AddParameter("Superfine", 0);
            parameters.ImageQualityList.AddParameter("Fine", 1);
            parameters.ImageQualityList.AddParameter("Normal", 2);

            // Codes are not contiguous: white balance skips 6, focus uses 0, 1, 3 and 5, and ISO
            // codes are the speeds themselves with 0 for Auto. A choice is therefore known by its
            // code, not by its position in the list.
            parameters.WhiteBalanceList.AddParameter("Auto", 0);
            parameters.WhiteBalanceList.AddParameter("Day Light", 1);
            parameters.WhiteBalanceList.AddParameter("Cloudy", 2);
            parameters.WhiteBalanceList.AddParameter("Tungsten", 3);
            parameters.WhiteBalanceList.AddParameter("Fluorescent", 4);
            parameters.WhiteBalanceList.AddParameter("Fluorescent H", 5);
            parameters.WhiteBalanceList.AddParameter("Custom", 7);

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

            // This is in Zoom_Camera units, which are the raw zoom divided by five, so 25 matches
            // a raw zoom of 125.
            parameters.MaxZoom = 25;

            return parameters;
        }
        public override void load_params() {
            // One run reports the zoom, the shooting mode name, seven get_prop values and the free
            // disk space, printed between '<' and '>' so the reply can be cut out of any other
            // output.
            string query_script = @"cls(); 
                zoom_val = get_zoom(); 
                shoot_mode = require('capmode').get_name(); 
                met_type = get_prop(155);
                resolution = get_prop(218); 
                img_quality = get_prop(57);
                white_balance = get_prop(268); 
                iso = get_prop(149);
                focus_zone = get_prop(6); 
                flash_mode = get_prop(143);
                free_space = get_free_disk_space();

                print('<',zoom_val,shoot_mode,met_type,resolution,img_quality,
                    white_balance,iso)
                print(focus_zone,flash_mode,free_space,'>');
                exit_alt();";
            // Flattens the script to one line. Every space is dropped, including inside string
            // literals, so anything added here must not rely on spaces.
            query_script = query_script.Replace("\r", "").Replace("\n", "").Replace(" ", "");
            int first = -1;
            int last = -1;
            string output = "";
            int time = 100;
            // The script is re-sent until the output holds both '<' and '>', with each wait 100 ms
            // longer than the last (100, 200, 300...). After ten tries, about 5.5 s, it throws.
            while((first < 0) || (last < 0)) {
                if(time > 1000) {
                    throw new MarsException("Load params timeout");
                }
                m_ptp.exec_lua(query_script);
                Thread.Sleep(time);
                output = m_ptp.get_script_output();
                first = output.IndexOf("<");
                last = output.IndexOf(">");
                time += 100;
            }
            // Keeps the text strictly between the first '<' and the first '>'; output "<a b>"
            // gives "a b".
            string line = output.Substring(first + 1, last - first - 1);
            // Sized for the ten values in print order: words[0] is the raw zoom and words[9] is
            // the free disk space.
            string[] words = new string[10];
            int count = 0;
            foreach(string str in _get_words(line)) {
                words[count] = str;
                ++count;
            }
            int zoom = int.Parse(words[0]);
            // Raw 62 gives 12.4 and is stored as 12. An integer divided by 5.0 never ends in .5,
            // so the rounding mode never matters.
            this.parameters.Zoom_Camera = (int)Math.Round(zoom / 5.0);
            this.parameters.ShootingMode_Camera = ParametersData.FromShootingModeString(words[1]);
            this.parameters.MeteringType_Camera = int.Parse(words[2]);
            this.parameters.Resolution_Camera = int.Parse(words[3]);
            this.parameters.ImageQuality_Camera = int.Parse(words[4]);
            this.parameters.WhiteBalance_Camera = int.Parse(words[5]);
            this.parameters.ISOSpeed_Camera = int.Parse(words[6]);
            this.parameters.FocusingZone_Camera = int.Parse(words[7]);
            this.parameters.FlashMode_Camera = int.Parse(words[8]);
            this.prop_free_disk_space = int.Parse(words[9]);
            Thread.Sleep(100);
        }
        /// <summary>
        /// This is an iterator, so nothing is sent before the first MoveNext. Each later step
        /// yields a time 100 ms ahead for the caller to wait until before the next poll.
        /// </summary>
        public override IEnumerable<DateTime> set_zoom_from_params() {
            uint pos = (uint)parameters.Zoom_Camera;
            // The helper holds a zoom button until get_zoom passes np - 9 going in or np + 5 going
            // out, and set_zoom then lands on the exact value; going from 0 to 60, zoom_in is held
            // until 51. Because the text goes through string.Format, any literal brace would have
            // to be doubled.
            string script = @"
                set_zoom_speed(20)
                function mars_set_zoom(np)
                    if (get_zoom() < np) then
                        lt = np - 9
                        press('zoom_in')
                        while (get_zoom() < lt) do
                            i = 0
                        end
                        release('zoom_in')
                    else
                        if (get_zoom() > np) then
                            lt = np + 5
                            press('zoom_out'); 
                            while (get_zoom() > lt) do
                                i = 0
                            end
                            release('zoom_out')
                        end
                    end
                end

                v = {0}
                
                mars_set_zoom(v)
                sleep(400)

                set_zoom(v)
                sleep(400)

                cls()
                print('{1}')
                exit_alt()
                ";
            DateTime dt = DateTime.Now;
            // The current file time serves as a per-call marker, printed last after cls(), so
            // output from this run can be told apart from older text.
            string msg = dt.ToFileTime().ToString();
            // The stored level is multiplied back by five, so level 12 is sent as 60.
            m_ptp.exec_lua(string.Format(script, pos * 5, msg));
            string output = "";
            int count = 0;
            while(!output.StartsWith(msg)) {
                yield return DateTime.Now + new TimeSpan(0, 0, 0, 0, 100);
                output = m_ptp.get_script_output();
                // The test uses the value from before the increment, so it first holds on the 52nd
                // poll, about 5.2 s of 100 ms steps.
                if((count++) > 50) {
                    throw new MarsException("ZOOM timeout");
                }
            }
            parameters.CameraVoidModification();
        }
    }
}
