/*
 * Drives a camera over PTP by sending Lua scripts through m_ptp and reading back their printed
 * console output, while keeping a ParametersData copy of the camera settings in step. Most scripts
 * end with exit_alt() and are followed by either a fixed sleep or a polling loop. Several polling
 * methods put a token from DateTime.ToFileTime into the script and wait until the output starts
 * with it. Long operations (shoot, zoom, AE/AF) are iterators that yield the next deadline to wait
 * until, and run_cont_func or another caller drives them. Live preview fetches a raw YUV frame
 * from camera memory, converts it to RGB in unsafe code and scales it to a 4:3 bitmap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mars.Common.Logging;
using Mars.quariVia.PS.Ptp.Protocol;
using Mars.Common.Exeptions;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Threading;

namespace Mars.quariVia.PS.Ptp
{
    /// <summary>
    /// Base camera driver; most public operations are virtual so subclasses can replace them, and
    /// all of them share m_ptp and the parameters object.
    /// </summary>
    class CameraBase
    {
        protected class log_mediator
        {
            /// <summary>
            /// Formats msg with obj as string.Format does and sends the result to Log.Debug.
            /// </summary>
            public void debug_msg(string msg, params object[] obj)
            {
                Log.Debug(string.Format(msg, obj));
            }
        }

        protected log_mediator m_logger = new log_mediator();

        /// <summary>
        /// Transport used by every command; it is handed in by the constructor, not created here.
        /// </summary>
        protected PTP m_ptp;
        /// <summary>
        /// Cached video settings, filled by get_raw_live_preview and read by
        /// convert_raw_live_preview; null until the first preview fetch.
        /// </summary>
        protected VideoSettings m_video_settings;
        /// <summary>
        /// Settings mirror: load_params writes the *_Camera values read from the device, set_params
        /// pushes them back, and set_saved_param replaces the whole object.
        /// </summary>
        public ParametersData parameters { get; protected set; }
        /// <summary>
        /// Free disk space as printed by the camera; only load_params fills it.
        /// </summary>
        public int prop_free_disk_space { get; protected set; }
        /// <summary>
        /// Filled by load_version_info from the lines of the build-info script.
        /// </summary>
        public string prop_platform { get; protected set; }
        public string prop_platform_ver { get; protected set; }
        public string prop_chdk_ver { get; protected set; }

        // newer devices tend to queue multiple requests so a separate timeout allows
        // a faster return rate
        protected DateTime prevVideSettingsUpdate = DateTime.Now;
        /// <summary>
        /// Starts as zero in the constructor; only this class or a subclass can change it.
        /// </summary>
        public TimeSpan preview_frame_timeout { get; protected set; }
        public CameraBase( PTP ptp, ParametersData pd )
        {
            this.m_ptp = ptp;
            this.parameters = pd;
            this.preview_frame_timeout = TimeSpan.Zero;
        }

        public virtual void open_session()
        {
            m_ptp.opensession( 1 );
        }
        public virtual void close_session()
        {
            m_ptp.closesession();
        }

        public virtual void set_record_mode()
        {
            // Switches the device mode, runs a script that clears the console and leaves script
            // mode, then blocks the caller for 2 s, twice the wait of set_play_mode.
            m_ptp.switch_mode( (uint)CAM_SHOOTING_MODE_ENUM.RECORD );
            m_ptp.exec_lua( "cls();exit_alt();" );
            System.Threading.Thread.Sleep( 2000 );
        }
        public virtual void set_play_mode()
        {
            m_ptp.switch_mode( (uint)CAM_SHOOTING_MODE_ENUM.PLAY );
            m_ptp.exec_lua( "cls();exit_alt();" );
            System.Threading.Thread.Sleep( 1000 );
        }

        public virtual void safe_set_record_mode()
        {
            // Relies on the cached ShootingMode_Camera, so it is only as current as the last
            // load_params; if the camera mode changed since then, no switch happens.
            if( parameters.ShootingMode_Camera == ParametersData.ShootingMode.PLAY )
            {
                set_record_mode();
            }
        }

        /// <summary>
        /// Splits on spaces, CR and LF and drops empty pieces, e.g. "5  P\r\n3" yields "5", "P",
        /// "3"; tabs are not separators.
        /// </summary>
        protected IEnumerable<string> _get_words( string s )
        {
            foreach( string line in s.Split( new[] { ' ', '\r', '\n' } ) )
            {
                string trim_line = line.Trim();
                if( trim_line.Length > 0 )
                {
                    yield return trim_line;
                }
            }
        }

        public virtual void control_rec_pause( bool enable )
        {
            // The base class only logs; subclasses that support recording pause override this.
            Log.Debug( "control_rec_pause unsupported" );
        }

        public virtual void load_params()
        {
            // The script prints ten values between '<' and '>' in a fixed order, which the parsing
            // below relies on: zoom, shooting mode name, seven property values, then free space.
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

            // Strips CR, LF and every space so the script is sent as one line; the statements end
            // with semicolons so Lua needs none of them, but a space inside a quoted string would
            // be removed too.
            query_script = query_script.Replace( "\r", "" ).Replace( "\n", "" ).Replace( " ", "" );

            int t_start = -1;
            int t_end = -1;
            string output = "";

            int timeout = 100;
            // This retries until the output holds both '<' and '>', and each try waits 100 ms
            // longer than the one before. After ten tries, about 5.5 s, it throws.
            while( t_start < 0 || t_end < 0 )
            {
                if( timeout > 1000 )
                {
                    throw new MarsException( "Load params timeout" );
                }
                m_ptp.exec_lua( query_script );
                Thread.Sleep( timeout );
                output = m_ptp.get_script_output();
                t_start = output.IndexOf( "<" );
                t_end = output.IndexOf( ">" );

                timeout += 100;
            }
            // Takes the text strictly between the markers, e.g. output "< 3 P >" gives t_start 0,
            // t_end 6 and values " 3 P ".
            string values = output.Substring( t_start + 1, t_end - t_start - 1 );
            // Words are stored by position, so strs[i] is the i-th printed value; a missing word
            // leaves null, which makes the matching Parse call throw.
            string[] strs = new string[10];
            int i = 0;
            foreach( string str in _get_words( values ) )
            {
                strs[i] = str;
                ++i;
            }

            {
                parameters.Zoom_Camera = int.Parse( strs[0] );
                // Index 1 is the mode name, the only value not parsed as an int.
                parameters.ShootingMode_Camera = ParametersData.FromShootingModeString( strs[1] );
                parameters.MeteringType_Camera = int.Parse( strs[2] );
                parameters.Resolution_Camera = int.Parse( strs[3] );
                parameters.ImageQuality_Camera = int.Parse( strs[4] );
                parameters.WhiteBalance_Camera = int.Parse( strs[5] );
                parameters.ISOSpeed_Camera = int.Parse( strs[6] );
                parameters.FocusingZone_Camera = int.Parse( strs[7] );
                parameters.FlashMode_Camera = int.Parse( strs[8] );
                prop_free_disk_space = int.Parse( strs[9] );
            }

            System.Threading.Thread.Sleep( 100 );
        }


        public virtual void load_version_info()
        {
            // {0} is replaced by a token so the last printed line marks the end of this script's
            // output.
            string script = @"
                cls();
                bi=get_buildinfo();
                print('platform: ',bi.platform);
                print('platform_ver: ',bi.platsub);
                print('chdk: ',bi.version,bi.build_number);
                print('{0}');
                exit_alt();
                ";

            DateTime now = DateTime.Now;
            // ToFileTime gives a number that changes with the call time, so output left from an
            // earlier script does not match.
            String token = now.ToFileTime().ToString();
            m_ptp.exec_lua( String.Format( script, token ) );

            String output = "";
            // Polls up to ten times, 100 ms apart, about 1 s in all, stopping as soon as the token
            // appears.
            for( int i = 0; i < 10; ++i )
            {
                Thread.Sleep( 100 );
                output = m_ptp.get_script_output();
                if( output.IndexOf( token ) > 0 )
                {
                    break;
                }
            }

            if( output.IndexOf( token ) < 0 )
            {
                throw new Exception( "Load version info timeout" );
            }

            // Each printed line is checked against the three prefixes; the label is dropped and
            // the rest trimmed, e.g. "platform: abc" gives abc.
            string[] lines = output.Split( new char[] { '\r', '\n' } );
            foreach( string l in lines )
            {
                string line = l.Trim();

                string tmp_prop_platform = "platform:";
                if( line.StartsWith( tmp_prop_platform ) )
                {
                    // A fixed vendor name is put in front of the platform value.
                    this.prop_platform = "Canon " + line.Substring( tmp_prop_platform.Length ).Trim();
                }

                string tmp_prop_platform_ver = "platform_ver:";
                if( line.StartsWith( tmp_prop_platform_ver ) )
                {
                    this.prop_platform_ver = line.Substring( tmp_prop_platform_ver.Length ).Trim();
                }

                string tmp_prop_chdk_ver = "chdk:";
                if( line.StartsWith( tmp_prop_chdk_ver ) )
                {
                    this.prop_chdk_ver = line.Substring( tmp_prop_chdk_ver.Length ).Trim();
                }

            }

        }

        /// <summary>
        /// Pushes one cached setting to the camera: zoom goes through the polling iterator, and
        /// every other id becomes a single set_prop(id, value) script followed by a 100 ms pause.
        /// </summary>
        public virtual void set_params( ParametersData.ParametersId id )
        {
            int param_id = 0;

            int param_val = 0;

            switch( id )
            {
                // Blocks in run_cont_func until set_zoom_from_params finishes or throws, then
                // returns early and skips the set_prop script below.
                case ParametersData.ParametersId.Zoom_id:
                    // специально выведено за рамки switch а, так как на разных моделях камер настройка зума делается совсем по разному
                    run_cont_func( set_zoom_from_params().GetEnumerator() );
                    parameters.CameraVoidModification();
                    return;
                case ParametersData.ParametersId.FlashMode_id:
                    param_id = (int)CAM_PARAMETER_ENUM.FLASH_MODE;
                    param_val = parameters.FlashMode_Camera;
                    break;
                case ParametersData.ParametersId.FocusingZone_id:
                    param_id = (int)CAM_PARAMETER_ENUM.FOCUSING_ZONE;
                    param_val = parameters.FocusingZone_Camera;
                    break;
                case ParametersData.ParametersId.ImageQuality_id:
                    param_id = (int)CAM_PARAMETER_ENUM.IMAGE_QUALITY;
                    param_val = parameters.ImageQuality_Camera;
                    break;
                case ParametersData.ParametersId.ISOSpeed_id:
                    param_id = (int)CAM_PARAMETER_ENUM.ISO_SPEED;
                    param_val = parameters.ISOSpeed_Camera;
                    break;
                case ParametersData.ParametersId.MeteringType_id:
                    param_id = (int)CAM_PARAMETER_ENUM.METERING_TYPE;
                    param_val = parameters.MeteringType_Camera;
                    break;
                case ParametersData.ParametersId.Resolution_id:
                    param_id = (int)CAM_PARAMETER_ENUM.RESOLUTION;
                    param_val = parameters.Resolution_Camera;
                    break;
                case ParametersData.ParametersId.WhiteBalance_id:
                    param_id = (int)CAM_PARAMETER_ENUM.WHITE_BALANCE;
                    param_val = parameters.WhiteBalance_Camera;
                    break;
            }
            // An id that matches no case leaves both values at 0 and still reaches this script.
            Log.Debug( "set_param" );
            m_ptp.exec_lua( string.Format( "set_prop({0}, {1});exit_alt();", param_id, param_val ) );
            System.Threading.Thread.Sleep( 100 );

            parameters.CameraVoidModification();
        }

        /// <summary>
        /// Runs an iterator of deadlines to completion on the calling thread: after each MoveNext
        /// it sleeps in 50 ms steps until Current has passed, e.g. a deadline 100 ms ahead costs
        /// two or three sleeps. Exceptions thrown inside the iterator come out of MoveNext here.
        /// </summary>
        internal void run_cont_func( IEnumerator<DateTime> func )
        {
            while( true )
            {
                if( func.MoveNext() == false )
                {
                    break;
                }
                DateTime timeout = func.Current;
                while( DateTime.Now < timeout )
                {
                    Thread.Sleep( 50 );
                }
            }
        }

        public virtual void set_saved_param( ParametersData saved )
        {
            this.parameters = saved;
            // Casts each index from 0 to the enum's value count minus one to ParametersId, so it
            // reaches every member only when the enum values run 0..N-1.
            for( int i = 0; i < Enum.GetValues( typeof( ParametersData.ParametersId ) ).Length; ++i )
            {
                set_params( (ParametersData.ParametersId)i );
            }
        }

        /// <summary>
        /// Iterator: starts shoot() and then yields deadlines 100 ms apart while polling. The
        /// script clears the console after shooting and prints the token, so output that starts
        /// with the token means the shot is done.
        /// </summary>
        public virtual IEnumerable<DateTime> shoot( string img_dir_path, Action<String> set_file_name )
        {
            Log.Debug( "Shoot start..." );
            string tmst = DateTime.Now.ToFileTime().ToString();
            m_ptp.exec_lua( string.Format( "shoot();cls();print('{0}');exit_alt();", tmst ) );

            string output = "";
            int shoot_timeout = 0;
            do
            {
                yield return DateTime.Now + new TimeSpan( 0, 0, 0, 0, 100 );
                output = m_ptp.get_script_output();
                Log.Debug( string.Format( "Shoot waiting...: {0}", output ) );
                // The counter is compared before it is incremented, so the throw comes on the
                // 202nd poll, roughly 20 s.
                if( shoot_timeout++ > 200 )
                {
                    throw new MarsException( "Shoot timeout" );
                }
            } while( output.StartsWith( tmst ) == false );
            Log.Debug( "Shoot on camera complite. Begin download..." );

            // Runs inside the iterator, so the download happens on the MoveNext call that sees the
            // token; set_file_name receives the full local path.
            set_file_name( download_and_erase_last_file( img_dir_path ) );
        }

        /// <summary>
        /// Fetches the newest photo and deletes it from the camera: it picks the greatest folder
        /// name under A/DCIM, then the greatest .jpg name in it, copies that file chunk by chunk to
        /// a local file and removes the camera copy with a Lua os.remove script.
        /// </summary>
        public virtual string download_and_erase_last_file( String img_dir_path )
        {
            MarsException head_ex = new MarsException( "JPG files not found" );
            Log.Debug( "File download: read dir" );
            List<Fileinfo> folders = read_dir_content( "A/DCIM" );
            // Prefers folders with the fixed suffix; if there are none, any folder except the
            // excluded name (compared in upper case) is taken.
            var photo_dirs = folders.FindAll( f => f.name.EndsWith( "CANON" ) && ( ( f.attr & (uint)ATTR_FLAGS.DIR ) != 0 ) );
            if( photo_dirs.Count == 0 )
            {
                photo_dirs = folders.FindAll( f => f.name.ToUpper() != "CANONMSC" && ( ( f.attr & (uint)ATTR_FLAGS.DIR ) != 0 ) );
            }
            // Comparing b to a sorts in descending order, so index 0 holds the greatest name, e.g.
            // "101X" before "100X".
            photo_dirs.Sort(
                delegate(Fileinfo a, Fileinfo b) {
                    return b.name.CompareTo( a.name );
                }
                );
            if( photo_dirs.Count == 0 )
            {
                throw head_ex;
            }

            List<Fileinfo> files = read_dir_content( "A/DCIM/" + photo_dirs[0].name );
            // The extension match ignores case. Only the chosen folder is searched, so if it holds
            // no .jpg the method throws even when an older folder has one.
            var jpg_files = files.FindAll( f => { return f.name.ToLower().EndsWith( ".jpg" ); } );
            jpg_files.Sort(
                delegate(Fileinfo a, Fileinfo b) {
                    return b.name.CompareTo( a.name );
                }
                );
            if( jpg_files.Count == 0 )
            {
                throw head_ex;
            }
            string fname = jpg_files[0].name;
            string photo_path_on_camera = string.Format( "A/DCIM/{0}/{1}", photo_dirs[0].name, fname );
            Log.Debug( string.Format( "File download: camera file: {0}", photo_path_on_camera ) );

            // With a null directory the file name alone is used, relative to the process's current
            // directory.
            string img_path = fname;
            if( img_dir_path != null )
            {
                img_path = Path.Combine( img_dir_path, img_path );
            }

            // FileMode.Create overwrites a local file of the same name.
            using( BinaryWriter writer = new BinaryWriter( File.Open( img_path, FileMode.Create ) ) )
            {
                foreach( byte[] part in m_ptp.download_file_lazy( photo_path_on_camera ) )
                {
                    Log.Debug( "File download: read chunck" );
                    writer.Write( part );
                }
            }

            Log.Debug( "File download: erase file on camera" );
            // The camera copy is deleted only after the local write finished without an exception.
            m_ptp.exec_lua( string.Format( "cls();os.remove('{0}');exit_alt();", photo_path_on_camera ) );
            Log.Debug( "File download: complite" );

            return new FileInfo( img_path ).FullName;
        }

        /// <summary>
        /// зум устанавливается в два шага. сначала запускается выполнение скрипта
        /// с командой на выполнение зума.
        /// этот метод возвращает время, до которого сценарии будет ждать. время должно отсчитываться не с одного источника!
        /// потом будет вызван полинг, который опрашивает камеру. если камера еще не закончила зумирование, то будет
        /// возвращено следующее время ожидания. 
        /// !!!!
        /// так как от устройства зависит зуммируется камера потоком или за кадр, то параметр zoom_speed, указанный тут
        /// является сугубо рекомендательным!
        /// при желании его можно подкрутить.
        /// </summary>
        public virtual IEnumerable<DateTime> set_zoom_from_params()
        {
            // The position comes from the cached parameters, so set it there before calling; the
            // iterator then polls every 100 ms for the token.
            uint pos = (uint)parameters.Zoom_Camera;
            string script = @"
                set_zoom_speed(100);
                set_zoom({0});
                cls();
                print('{1}');
                exit_alt();
                ";
            DateTime dt = DateTime.Now;
            string token = dt.ToFileTime().ToString();
            m_ptp.exec_lua( string.Format( script, pos, token ) );

            string output = "";
            int shoot_timeout = 0;
            do
            {
                yield return DateTime.Now + new TimeSpan( 0, 0, 0, 0, 100 );
                output = m_ptp.get_script_output();
                // Throws on the 52nd poll, about 5 s after the script started.
                if( shoot_timeout++ > 50 )
                {
                    throw new MarsException( "ZOOM timeout" );
                }
            } while( output.StartsWith( token ) == false );
            parameters.CameraVoidModification();
        }

        public virtual int get_camera_sleep_timeout()
        {
            // Runs the query, waits a fixed 100 ms and returns the first run of digits in the
            // output, e.g. "sleep 60" gives 60.
            Regex parse_sleep_timeout = new Regex( "[0-9]+" );
            m_ptp.exec_lua( "cls();print(get_parameter_data(72));exit_alt();" );
            Thread.Sleep( 100 );
            string output = m_ptp.get_script_output();
            Match m = parse_sleep_timeout.Match( output );
            return Int32.Parse( m.Value );
        }

        /// <summary>
        /// Iterator that half-presses the shutter, loops on the device until the polled property is
        /// non-zero, releases, then prints the token. It polls every 100 ms and throws on the 102nd
        /// poll, about 10 s.
        /// </summary>
        public virtual IEnumerable<DateTime> update_ae_af()
        {
            string script = @"
                press('shoot_half')
                while ( get_prop(115) == 0 ) do
                    sleep(100)
                end
                release('shoot_half')
                cls()
                print('{0}')
                exit_alt()
            ";
            DateTime dt = DateTime.Now;
            string token = dt.ToFileTime().ToString();
            m_ptp.exec_lua( string.Format( script, token ) );

            string output = "";
            int timeout = 0;
            do
            {
                yield return DateTime.Now + new TimeSpan( 0, 0, 0, 0, 100 );
                output = m_ptp.get_script_output();
                if( timeout++ > 100 )
                {
                    throw new MarsException( "Update Ae Af timeout" );
                }
            } while( output.StartsWith( token ) == false );
        }

        /// <summary>
        /// Reads the output right after starting the script, with no wait or token as the polling
        /// methods use, so a slow script's output may not be in the result yet.
        /// </summary>
        public string run_script( string text )
        {
            m_ptp.exec_lua( text );
            return m_ptp.get_script_output();
        }

        public string get_script_output()
        {
            return m_ptp.get_script_output();
        }

        /// <summary>
        /// Refreshes the cached video settings at most every 3 s. The size is width times height
        /// times 6/4 bytes because four pixels take six bytes, e.g. 720 x 240 gives 172800 pixels
        /// and 259200 bytes.
        /// </summary>
        public virtual byte[] get_raw_live_preview()
        {
            if( m_video_settings == null || DateTime.Now - prevVideSettingsUpdate > TimeSpan.FromSeconds( 3 ) )
            {
                m_video_settings = m_ptp.get_video_settings();
                prevVideSettingsUpdate = DateTime.Now;
            }
            VideoSettings video_settings = m_video_settings;
            uint buffer_size = video_settings.live_image_buffer_width * video_settings.live_image_height;
            uint live_image_size = buffer_size * 6 / 4;

            return m_ptp.get_memory( 0, live_image_size );
        }

        /// <summary>
        /// Clamps to 0..255 so the fixed-point result fits a byte.
        /// </summary>
        protected byte clip( int x )
        {
            if( 255 < x )
            {
                x = 255;
            }
            if( 0 > x )
            {
                x = 0;
            }
            return (byte)x;
        }

        /// <summary>
        /// Writes one pixel as B, G, R at p, the byte order Format24bppRgb uses. Y is shifted left
        /// by 12, so the products are in 1/4096 units, and adding 2048, half of 4096, rounds before
        /// the shift back; e.g. y 128 with u and v 0 gives 128 in all three channels. The sbyte
        /// casts read u and v as signed, so byte 200 becomes -56.
        /// </summary>
        protected unsafe void yuv_to_rgb( uint y, int u, int v, byte* p )
        {
            int y_ = (int)y << 12;
            //avoid having to typewalk everywhere
            u = (sbyte)u;
            v = (sbyte)v;
            *p++ = clip( ( y_ + 7258 * u + 2048 ) >> 12 );//b
            *p++ = clip( ( y_ - 1411 * u - 2925 * v + 2048 ) >> 12 );//g
            *p++ = clip( ( y_ + 5743 * v + 2048 ) >> 12 );//r
        }


        /// <summary>
        /// Needs m_video_settings, which get_raw_live_preview fills, so call that first.
        /// screen_buffer must hold width*height*6/4 bytes, and the returned bitmap is new and the
        /// caller owns it.
        /// </summary>
        unsafe public virtual Bitmap convert_raw_live_preview( byte[] screen_buffer, float pic_size_factor )
        {
            VideoSettings vs = m_video_settings;

            //Create bitmap for display to PC
            Bitmap disp_b = new Bitmap( (int)vs.live_image_buffer_width, (int)vs.live_image_height, PixelFormat.Format24bppRgb );
            Rectangle rect = new Rectangle( 0, 0, disp_b.Width, disp_b.Height );
            BitmapData disp_bdat = disp_b.LockBits( rect,
                            ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb );

            byte* disp_ptr = (byte*)disp_bdat.Scan0.ToPointer();
            // sp advances continuously across rows, so the source rows are read as packed with no
            // padding.
            uint sp = 0;
            for( uint yy = 0; yy < vs.live_image_height; ++yy )
            {
                // The destination uses Stride because GDI+ rows may be padded beyond width*3
                // bytes.
                byte* row = disp_ptr + ( yy * disp_bdat.Stride );

                // Each step emits 4 pixels from 6 bytes laid out as U, Y0, V, Y1, Y2, Y3, with all
                // four pixels sharing one U and one V. The loop runs over buffer_width, not
                // live_image_width, so the bitmap is buffer_width pixels wide and only its first
                // live_image_width columns are drawn below.
                for( uint xx = 0; xx < vs.live_image_buffer_width; xx += 4 )
                {
                    yuv_to_rgb( screen_buffer[sp + 1], screen_buffer[sp], screen_buffer[sp + 2], row );
                    row += 3;
                    yuv_to_rgb( screen_buffer[sp + 3], screen_buffer[sp], screen_buffer[sp + 2], row );
                    row += 3;
                    yuv_to_rgb( screen_buffer[sp + 4], screen_buffer[sp], screen_buffer[sp + 2], row );
                    row += 3;
                    yuv_to_rgb( screen_buffer[sp + 5], screen_buffer[sp], screen_buffer[sp + 2], row );
                    row += 3;

                    sp += 6;
                }
            }
            disp_b.UnlockBits( disp_bdat );

            // The output is 4:3 from bitmap_height, e.g. bitmap_height 240 and factor 1 give 320 x
            // 240, and the drawn columns are stretched to fill it.
            int w = (int)Math.Round( vs.bitmap_height * 1.33333333 * pic_size_factor );
            int h = (int)( vs.bitmap_height * pic_size_factor );
            Bitmap bm = new Bitmap( w, h, PixelFormat.Format24bppRgb );
            using( Graphics gr = Graphics.FromImage( bm ) )
            {
                gr.DrawImage( disp_b, new Rectangle( 0, 0, bm.Width, bm.Height ),
                    new Rectangle( 0, 0, (int)vs.live_image_width, disp_b.Height ), GraphicsUnit.Pixel );
            }
            disp_b.Dispose();
            return bm;
        }

        /// <summary>
        /// Fetches and converts at full size, in the order convert_raw_live_preview needs.
        /// </summary>
        public virtual Bitmap get_live_preview()
        {
            return convert_raw_live_preview( get_raw_live_preview(), 1 );
        }

        public virtual void disable_raw()
        {
            m_ptp.exec_lua( "set_raw(0);cls();exit_alt();" );
        }

        /// <summary>
        /// Lists a camera folder between open_dir and close_dir: skips . and .., stops at an entry
        /// with an empty name, and also stops when the first stored name comes round again, so a
        /// listing that repeats does not loop forever.
        /// </summary>
        protected List<Fileinfo> read_dir_content( string path )
        {
            m_ptp.open_dir( path );
            List<Fileinfo> fs = new List<Fileinfo>();
            while( true )
            {
                Fileinfo f = m_ptp.read_dir();
                if( f.name == "." || f.name == ".." )
                {
                    continue;
                }
                if( f.name.Length == 0 )// конец списка файлов
                {
                    break;
                }
                if( fs.Count > 0 && fs[0].name == f.name )// кольцо.
                {
                    break;
                }
                fs.Add( f );
            }
            m_ptp.close_dir();
            return fs;
        }

        public virtual void fix_widescreen()
        {
            // Only S_WIDE is changed: it becomes S_LIV and is pushed to the camera, and
            // load_params then rereads all settings so the cache matches what the camera accepted.
            if( parameters.Resolution_Camera == (int)ParametersData.ResolutionCameraValues.S_WIDE )
            {
                parameters.Resolution_Camera = (int)ParametersData.ResolutionCameraValues.S_LIV;
                set_params( ParametersData.ParametersId.Resolution_id );
                load_params();
            }
        }
    }
}
