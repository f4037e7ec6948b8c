/*
 * Drives a second camera model through Lua scripts sent via PTP. It reads settings the same way as
 * SX200 but with its own property numbers for resolution and white balance. set_params writes one
 * changed setting back with set_prop, or passes zoom changes to set_zoom_from_params. That method
 * issues a single set_zoom and polls mars_is_zoom_in_progress instead of waiting for a printed
 * marker. Further overrides read a timeout figure from the camera, add a fixed pause after the
 * base shoot sequence, run a half-press script that waits for a property to change, and forward
 * record-pause control.
 */
using System;
using System.Collections.Generic;
using Mars.Common.Exeptions;
using Mars.Common.Logging;
using System.Text.RegularExpressions;
using System.Threading;


namespace Mars.quariVia.PS.Ptp {
    class SX210 : CameraBase {

        public const int VendorId = 0x04A9;
        public const int ProductId = 0x31E6;

        public SX210(PTP ptp, ParametersData pd)
            : base(ptp, pd) {
            // Same 80 ms preview frame timeout as SX200.
            preview_frame_timeout = TimeSpan.FromMilliseconds(80);
        }

        //инициализация начальных параметров для камеры SX210
        public static ParametersData init_parameters() {
            ParametersData parameters = new ParametersData();

            parameters.MeteringTypeList.AddParameter("Evaluative", 0);
            parameters.MeteringTypeList.AddParameter("Spot", 1);
            parameters.MeteringTypeList.AddParameter("Center", 2);

            // Only the resolution labels differ from SX200's list; codes 0 to 4 are the same.
            parameters.ResolutionList.AddParameter("Large (4320x3240)", 0);
            parameters.ResolutionList.AddParameter("Medium 1 (3456x2592)", 1);
            parameters.ResolutionList.AddParameter("Medium 2 (2592x1944)", 2);
            parameters.ResolutionList.AddParameter("Medium 3 (1600x1200)", 3);
            parameters.ResolutionList.AddParameter("Small (640x480)", 4);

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

            parameters.MaxZoom = 25;

            return parameters;
        }
        public override void load_params() {
            // Same query as SX200's, except get_prop 220 for resolution and 270 for white balance;
            // results arrive between '<' and '>'.
            string query_script = @"cls(); 
                zoom_val = get_zoom(); 
                shoot_mode = require('capmode').get_name(); 
                met_type = get_prop(155);
                resolution = get_prop(220); 
                img_quality = get_prop(57);
                white_balance = get_prop(270); 
                iso = get_prop(149);
                focus_zone = get_prop(6); 
                flash_mode = get_prop(143);
                free_space = get_free_disk_space();

                print('<',zoom_val,shoot_mode,met_type,resolution,img_quality,
                    white_balance,iso)
                print(focus_zone,flash_mode,free_space,'>');
                exit_alt();";
            // Drops every space, string literals included, so additions to the script must not
            // rely on spaces.
            query_script = query_script.Replace("\r", "").Replace("\n", "").Replace(" ", "");
            int first = -1;
            int last = -1;
            string output = "";
            int time = 100;
            // The script is re-sent until the output holds both markers, with each wait 100 ms
            // longer than the last. After ten tries, about 5.5 s, it throws.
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
            // Keeps the text strictly between the first '<' and the first '>'.
            string line = output.Substring(first + 1, last - first - 1);
            // Ten slots for the ten printed values: words[0] is the raw zoom and words[9] is the
            // free disk space.
            string[] words = new string[10];
            int count = 0;
            foreach(string str in _get_words(line)) {
                words[count] = str;
                ++count;
            }
            int zoom = int.Parse(words[0]);
            // Stored as the raw zoom over five, so raw 125 becomes 25.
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
        /// Writes one setting, chosen by id, from its _Camera value. Each number matches the
        /// get_prop that load_params reads for the same field, so a value read back can be written
        /// unchanged.
        /// </summary>
        public override void set_params(ParametersData.ParametersId id) {
            int id_camera = 0;
            int value = 0;
            switch(id) {
                case ParametersData.ParametersId.FlashMode_id:
                    id_camera = 143;
                    value = parameters.FlashMode_Camera;
                    break;
                case ParametersData.ParametersId.FocusingZone_id:
                    id_camera = 6;
                    value = parameters.FocusingZone_Camera;
                    break;
                case ParametersData.ParametersId.ImageQuality_id:
                    id_camera = 57;
                    value = parameters.ImageQuality_Camera;
                    break;
                case ParametersData.ParametersId.ISOSpeed_id:
                    id_camera = 149;
                    value = parameters.ISOSpeed_Camera;
                    break;
                case ParametersData.ParametersId.MeteringType_id:
                    id_camera = 155;
                    value = parameters.MeteringType_Camera;
                    break;
                case ParametersData.ParametersId.Resolution_id:
                    id_camera = 220;
                    value = parameters.Resolution_Camera;
                    break;
                case ParametersData.ParametersId.WhiteBalance_id:
                    id_camera = 270;
                    value = parameters.WhiteBalance_Camera;
                    break;
                // Zoom is driven by its own routine and sends no set_prop.
                case ParametersData.ParametersId.Zoom_id:
                    // Passes the zoom iterator to run_cont_func and returns before the debug log
                    // and the fixed wait below.
                    run_cont_func(set_zoom_from_params().GetEnumerator());
                    parameters.CameraVoidModification();
                    return;
            }
            Log.Debug("set_param");
            // For FlashMode_Camera 2 this sends set_prop(143, 2);exit_alt();.
            m_ptp.exec_lua(string.Format("set_prop({0}, {1});exit_alt();", id_camera, value));
            // This is a fixed 100 ms wait; no script output is read, so the write is not
            // confirmed.
            Thread.Sleep(100);
            parameters.CameraVoidModification();
        }

        /// <summary>
        /// Sends set_zoom with the level times five, so 12 goes out as 60, then yields 100 ms
        /// steps. Unlike SX200, it waits on mars_is_zoom_in_progress rather than a printed marker
        /// and has no step limit.
        /// </summary>
        public override IEnumerable<DateTime> set_zoom_from_params() {
            uint pos = (uint)parameters.Zoom_Camera;
            m_ptp.exec_lua(string.Format("set_zoom({0})", pos * 5));
            // Together with the do-while below, two 100 ms steps pass before the first progress
            // check.
            yield return DateTime.Now + new TimeSpan(0, 0, 0, 0, 100);
            do
            {
                yield return DateTime.Now + new TimeSpan(0, 0, 0, 0, 100);
            }
            while (m_ptp.mars_is_zoom_in_progress());
            // The zoom script ends without exit_alt, so exit_alt is sent on its own once movement
            // stops.
            m_ptp.exec_lua("exit_alt()");
        }

        /// <summary>
        /// Waits a fixed 100 ms, then takes the first run of digits in the output, so "x 120"
        /// returns 120. With no digits, match.Value is empty and int.Parse throws FormatException.
        /// </summary>
        public override int get_camera_sleep_timeout() {
            Regex reg = new Regex("[0-9]+");
            m_ptp.exec_lua("cls();print(get_parameter_data(75));exit_alt();");
            Thread.Sleep(100);
            string str = m_ptp.get_script_output();
            Match match = reg.Match(str);
            return int.Parse(match.Value);
        }

        /// <summary>
        /// The sleep sits inside the iterator after the base sequence's last item. It therefore
        /// blocks, for 500 ms, the thread that makes the final MoveNext, rather than being yielded
        /// as a wait time.
        /// </summary>
        public override IEnumerable<DateTime> shoot(string img_dir_path, Action<string> set_file_name) {
            foreach(DateTime dt in base.shoot(img_dir_path, set_file_name)) {
                yield return dt;
            }
            Thread.Sleep(500);
        }
        //связка AF AE
        public override IEnumerable<DateTime> update_ae_af() {
            // The Lua holds a half-press until get_prop(208) turns nonzero, checking every 100 ms,
            // then releases and prints the marker. The script itself has no limit, so the poll
            // count below bounds the wait on this side.
            string script =
            @"
                press('shoot_half')
                while ( get_prop(208) == 0 ) do
                    sleep(100)
                end
                release('shoot_half')
                cls()
                print('{0}')
                exit_alt()
            ";
            DateTime dt = DateTime.Now;
            // Per-call file-time marker. cls() runs before it is printed, so a finished run's
            // output starts with it, which is what StartsWith checks.
            string msg = dt.ToFileTime().ToString();
            m_ptp.exec_lua(string.Format(script, msg));
            string output = "";
            int count = 0;
            while(!output.StartsWith(msg)) {
                yield return DateTime.Now + new TimeSpan(0, 0, 0, 0, 100);
                output = m_ptp.get_script_output();
                // Tests the pre-increment value, so it first holds on the 102nd poll, about 10.2
                // s.
                if((count++) > 100) {
                    throw new MarsException("Update Ae Af timeout");
                }
            }
        }

        public override void control_rec_pause(bool enable) {
            // Forwarded to the PTP object unchanged.
            m_ptp.control_rec_pause(enable);
        }
    }
}
