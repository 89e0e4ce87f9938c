/*
 * A static helper class with no fields, so every method works only on its arguments plus the
 * clock, random generators, the screen size, the disk and a few settings classes it reads. It
 * covers several areas: 2D geometry (points on a circle, line and segment intersections, angles,
 * rotation, projectile intercept), file and folder helpers, and text filters for input fields. The
 * text filters chain together: the AdjustableGameSetting parsers call the format* filters, which
 * call the remove* filters and reduce_string_whitespaces, and then clamp the parsed number to the
 * setting's min and max. Ship-grid helpers read and write short[,] cells, where
 * BlockSettings.empty marks a free cell, and debug printers log arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mirror;
using UnityEngine;
using UnityEngine.InputSystem;

public static class StaticMethods
{
    /// <summary>
    /// One sample point produced by Get_Positions_On_Circle_Line_Around_Point, holding the angle in
    /// both units and the resulting coordinates. The coordinates are double because they come from
    /// Math.Cos and Math.Sin.
    /// </summary>
    public struct Struct_Position_On_Circle_Line_Around_Point
    {
        public float angle_in_degrees;
        public float angle_in_radians;
        public double pos_x;
        public double pos_y;

        public void DebugLog()
        {
            // Rounds every value to two decimals for the log only; the stored fields keep full
            // precision.
            Debug.Log(string.Format("[pos_x: {0}, pos_y: {1}] angle_in_degrees: {2}, angle_in_radians: {3}",
                Math.Round(pos_x, 2), Math.Round(pos_y, 2), Math.Round(angle_in_degrees, 2),
                Math.Round(angle_in_radians, 2)));
        }
    }

    public static Vector2 GetRandomPointWithinRadius(Vector2 center_position, float radius)
    {
        // The angle is uniform over a full turn (0 to 2π radians) and the distance is uniform in
        // [0, radius], so the point always lies inside or on the circle around center_position.
        float angle = UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI);
        float distance = UnityEngine.Random.Range(0.0f, radius);

        Vector2 random_point = new Vector2(center_position.x + distance * Mathf.Cos(angle),
            center_position.y + distance * Mathf.Sin(angle));
        return random_point;
    }

    public static FileInfo[] Sort_FileInfo_Array_By_Name_Correcting_Number_Values(FileInfo[] info)
    {
        // Sorts the caller's array in place with culture-sensitive string comparison on Name and
        // hands back the same array instance.
        Array.Sort(info, (a, b) => a.Name.CompareTo(b.Name));

        return info;
    }

    public static ulong generate_MapID(System.Random random)
    {
        // Shifts the Unix seconds left by eight decimal digits and fills those digits with
        // UnityEngine.Random.Range(0, 99999999), whose int upper bound is exclusive. For example,
        // t = 5 seconds and r = 42 give 500000042. Ten-digit second counts times 10^8 stay well
        // below long's maximum of about 9.2e18. The System.Random argument is not read.
        ulong generated_map_ID = (ulong)(StaticMethods.GetUnixTime_from_DateTimeNow() * 100000000L) +
                                 (ulong)UnityEngine.Random.Range(0, 99999999);
        Debug.Log("[StaticMethods] generate_MapID: " + generated_map_ID);
        return generated_map_ID;
    }

    public static ulong generate_ShipID()
    {
        // Same layout as generate_MapID: seconds times 10^8 plus a random value below 99999999.
        // Two IDs made in the same second match only if they draw the same random value.
        ulong generated_ship_ID = (ulong)(StaticMethods.GetUnixTime_from_DateTimeNow() * 100000000L) +
                                  (ulong)UnityEngine.Random.Range(0, 99999999);
        Debug.Log("[StaticMethods] generate_ShipID: " + generated_ship_ID);
        return generated_ship_ID;
    }

    /// <summary>
    /// Rename a file. Returns false if a path is null or another file already exists at the new path.
    /// </summary>
    /// <param name="old_file_full_path"></param>
    /// <param name="new_file_full_path"></param>
    public static bool Rename_existing_file(string old_file_full_path, string new_file_full_path)
    {
        // Logs the request first, so a failed move still leaves the intended paths in the log.
        Debug.Log("[StaticMethods] Rename_existing_file(): " + old_file_full_path + " -> " + new_file_full_path);
        if (old_file_full_path == null || new_file_full_path == null)
        {
            Debug.LogError("[StaticMethods] Rename_existing_file() - FilePath == null. Returning.");
            return false;
        }

        //handling case sensitivity if both file are exact the same
        if (File.Exists(new_file_full_path))
        {
            // An exact ordinal match means nothing needs to change, so it reports success without
            // touching the disk.
            if (old_file_full_path.Equals(new_file_full_path, StringComparison.Ordinal))
            {
                Debug.Log("[StaticMethods] filename is 100% the same: " + old_file_full_path + " -> " +
                          new_file_full_path);
                return true;
            }
            else if (old_file_full_path.Equals(new_file_full_path, StringComparison.OrdinalIgnoreCase))
            {
                // On a case-insensitive file system, File.Exists is true for a path that differs
                // only in letter case, because it names the same file. The file therefore goes
                // first to a random temporary name in the target folder with the target extension,
                // and then to the new casing.
                string random_temporary_fileName_path = Path.GetDirectoryName(new_file_full_path) +
                                                        Path.DirectorySeparatorChar +
                                                        Path.GetRandomFileName() +
                                                        Path.GetExtension(new_file_full_path);
                Debug.Log("random_temporary_fileName_path: " + random_temporary_fileName_path);
                File.Move(old_file_full_path,
                    random_temporary_fileName_path);
                // The final File.Move below then moves from the temporary path; exceptions from
                // either move propagate to the caller.
                old_file_full_path = random_temporary_fileName_path;
            }
            else
            {
                //another file already exists at the new path
                return false;
            }
        }

        File.Move(old_file_full_path, new_file_full_path);
        Debug.Log("[StaticMethods] Successfully renamed file from: " + old_file_full_path + " -> " +
                  new_file_full_path);

        return true;
    }

    /// <summary>
    /// Check if the given path exists. If it doesn't. Create the path.
    /// </summary>
    /// <param name="path"></param>
    public static void Check_If_Folder_Exist_Create_If_Not(string path)
    {
        // Directory.CreateDirectory also creates any missing parent folders in the path.
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    /// <summary>
    /// Returns only the name part, without folder or extension, and appends "(n)" until no file
    /// with that name exists.
    /// </summary>
    public static string Get_file_name_with_number_at_the_end_of_name_if_already_exist(string folderPath,
        string fileName, string fileExtension)
    {
        string concat_fullPath = folderPath + Path.DirectorySeparatorChar + fileName + fileExtension;
        int number = 0;
        // Worked case: if Ship.txt and Ship(1).txt exist, the loop tests Ship(2).txt, finds it
        // free and returns "Ship(2)". The loop has no upper bound.
        while (File.Exists(concat_fullPath))
        {
            Debug.Log(
                "[StaticMethods] Get_file_name_with_number_at_the_end_of_name_if_already_exist() - File name already exist at this location. " +
                concat_fullPath + ". Trying again with new file name.");
            number += 1;
            concat_fullPath = folderPath + Path.DirectorySeparatorChar + fileName + "(" + number + ")" + fileExtension;
        }

        Debug.Log(
            "[StaticMethods] Get_file_name_with_number_at_the_end_of_name_if_already_exist() - file name available: " +
            concat_fullPath);
        // number stays 0 when the first name is free, so the original name comes back without a
        // suffix.
        return number == 0 ? fileName : fileName + "(" + number + ")";
    }

    public static bool Does_file_with_the_same_name_already_exist_in_folder(string fileName_with_extension,
        string folderPath)
    {
        // Joins the folder and name with the platform separator char instead of Path.Combine, so
        // folderPath is expected to have no trailing separator.
        string concat_fullPath = folderPath + Path.DirectorySeparatorChar + fileName_with_extension;
        if (File.Exists(concat_fullPath))
        {
            Debug.Log("Does_file_with_the_same_name_already_exist_in_folder: true, file name: " +
                      fileName_with_extension + ", folderPath: " + folderPath);
            return true;
        }

        Debug.Log("Does_file_with_the_same_name_already_exist_in_folder: false, file name: " + fileName_with_extension +
                  ", folderPath: " + folderPath);
        return false;
    }

    public static string[] Get_all_Directories_paths_in_directory_path(string folder_path)
    {
        // A null folder gives null rather than an exception; callers must check the result for
        // null.
        if (folder_path == null) return null;

        // Returns full paths of the immediate subfolders only, not of nested ones.
        string[] directories_paths = Directory.GetDirectories(folder_path);
        Debug.Log("Get_all_Directories_paths_in_directory_path: " + folder_path + ", number of directories: " +
                  directories_paths.Length);
        return directories_paths;
    }

    /// <summary>
    /// Position on Circle Line around Point
    /// Math is from: https://love2d.org/wiki/Circle#How_to_create_equidistant_points.3F 
    /// "Here's how to get equidistant points:
    /// Take the formula of a circle (x = r*cos(angle), y = r*sin(angle)) and adapt it to give decimal answers.
    /// For(101 is the maximum number of decimal places for this example): alpha = 360 / n"
    /// </summary>
    /// <param name="circle_center_position"></param>
    /// <param name="radius_length"></param>
    /// <param name="number_of_positions_on_circle_line"></param>
    /// <returns></returns>
    public static List<Struct_Position_On_Circle_Line_Around_Point> Get_Positions_On_Circle_Line_Around_Point(
        Vector2 circle_center_position, float radius_length, int number_of_positions_on_circle_line)
    {
        List<Struct_Position_On_Circle_Line_Around_Point> positions_on_circleline =
            new List<Struct_Position_On_Circle_Line_Around_Point>();
        // A count of zero or less skips the loop and yields an empty list.
        for (int i = 0; i < number_of_positions_on_circle_line; i++)
        {
            Struct_Position_On_Circle_Line_Around_Point buffer_Position;
            buffer_Position = new Struct_Position_On_Circle_Line_Around_Point();
            // Evenly spaced angles starting at 0. For n = 4, radius 2 and centre (1,1) the angles
            // are 0, 90, 180 and 270 degrees, giving about (3,1), (1,3), (-1,1) and (1,-1). Float
            // rounding leaves tiny residues instead of exact zeros.
            buffer_Position.angle_in_degrees = (360.0f / number_of_positions_on_circle_line) * i;
            buffer_Position.angle_in_radians = (Mathf.PI / 180.0f) * buffer_Position.angle_in_degrees;
            buffer_Position.pos_x = (radius_length * (Math.Cos(buffer_Position.angle_in_radians))) +
                                    circle_center_position.x;
            buffer_Position.pos_y = (radius_length * (Math.Sin(buffer_Position.angle_in_radians))) +
                                    circle_center_position.y;
            // Logs every generated point, so large counts produce one log line each.
            buffer_Position.DebugLog();
            positions_on_circleline.Add(buffer_Position);
        }

        return positions_on_circleline;
    }

    /// <summary>
    /// Return true if proper line 
    /// " |" 
    /// is catching (if caught is on the left for point_p1
    /// or if cought is on the right for point_p2). 
    /// </summary>
    /// <param name="point"></param>
    /// <param name="line_p1"></param>
    /// <param name="line_p2"></param>
    /// <returns></returns>
    public static bool get_is_point_to_the_right_of_line(Vector2 point, Vector2 line_p1, Vector2 line_p2)
    {
        // The Vector2 values are widened to Vector3 with z = 0, so the cross product has only a z
        // component: u.x*l.y - u.y*l.x. Normalizing changes only the size, not the sign.
        Vector3 line_p1_to_point_normalized = (point - line_p1).normalized;
        Vector3 cross = Vector3.Cross(line_p1_to_point_normalized, line_p2 - line_p1);

        if (cross == Vector3.zero)
        {
            // The cross is exactly zero: p3 is either on the line or a 180° rotation of p2 around p1. Still inside the circle.
            return true;
        }

        // Example: p1 = (0,0), p2 = (0,1) and point = (1,0) give z = 1*1 - 0*0 = 1, so a point on
        // the +x side of an upward line returns true. A point equal to p1 normalizes to zero and
        // takes the zero-cross branch above.
        if (cross.z > 0)
        {
            // The cross points up: the point lies clockwise of p2 with respect to p1, right of the line. Inside the circle.
            return true;
        }

        // The point lies left of the line. Outside the tested circle.
        return false;
    }

    // Get Unix time
    public static long GetUnixTime_from_DateTimeNow()
    {
        DateTime date_time_now = DateTime.Now;
        // DateTime.Now is local time; casting it to DateTimeOffset attaches the local offset, so
        // ToUnixTimeSeconds gives real epoch seconds independent of time zone.
        return ((DateTimeOffset)date_time_now).ToUnixTimeSeconds();
    }

    // Get date string in format "Saturday, Oct 14, 2023 08:49AM"
    public static string get_string_date_from_unixTime(long unixTime, string format)
    {
        DateTimeOffset unixTimeOffset = DateTimeOffset.FromUnixTimeSeconds(unixTime);
        // Formats in UTC, not local time, so the shown clock time can differ from the player's
        // local clock by their time-zone offset.
        DateTime dateTimeFromUnixTime = unixTimeOffset.UtcDateTime;
        string dateString = dateTimeFromUnixTime.ToString(format);
        return dateString;
    }

    public static string string_GetSafeFilename(string filename)
    {
        // Splitting on every invalid file-name char and joining with "_" replaces each invalid
        // char with one underscore. For example, "a/b" becomes "a_b".
        return string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
    }

    public static Vector2 GetIntersectionPointCoordinates(Vector2 A1, Vector2 A2, Vector2 B1, Vector2 B2,
        out bool found)
    {
        // tmp is the 2D cross product of the two direction vectors; it is zero when the lines are
        // parallel or coincident.
        float tmp = (B2.x - B1.x) * (A2.y - A1.y) - (B2.y - B1.y) * (A2.x - A1.x);

        if (tmp == 0)
        {
            //No intersection found
            found = false;
            return Vector2.zero;
        }

        // mu is the parameter along B1→B2 and is not limited to [0,1], so this finds the crossing
        // of the infinite lines. Example: A = (0,0)→(2,2) and B = (0,2)→(2,0) give tmp = 8 and mu
        // = 4/8 = 0.5, hence (1,1).
        float mu = ((A1.x - B1.x) * (A2.y - A1.y) - (A1.y - B1.y) * (A2.x - A1.x)) / tmp;

        found = true;

        return new Vector2(
            B1.x + (B2.x - B1.x) * mu,
            B1.y + (B2.y - B1.y) * mu
        );
    }

    public static bool LineIntersection_between_two_endless_lines(Vector2 s1, Vector2 e1, Vector2 s2, Vector2 e2,
        ref Vector2 intersection)
    {
        float A1, B1, C1, A2, B2, C2, det;

        // Each line is rewritten as A*x + B*y = C and the 2x2 system is solved with Cramer's rule.
        A1 = e1.y - s1.y;
        B1 = s1.x - e1.x;
        C1 = A1 * s1.x + B1 * s1.y;

        A2 = e2.y - s2.y;
        B2 = s2.x - e2.x;
        C2 = A2 * s2.x + B2 * s2.y;

        det = A1 * B2 - A2 * B1;

        // When false is returned, the ref intersection keeps whatever value the caller passed in.
        if (det == 0)
            return false; //Lines are parallel

        // Example: (0,0)→(2,2) and (0,2)→(2,0) give A1=2, B1=-2, C1=0, A2=-2, B2=-2, C2=-4 and
        // det=-8, so x = -8/-8 = 1 and y = -8/-8 = 1.
        intersection = new Vector2((B2 * C1 - B1 * C2) / det, (A1 * C2 - A2 * C1) / det);

        return true;
    }

    /// <summary>
    /// Get intersection between two segments. Returns only intersection point.
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <param name="p3"></param>
    /// <param name="p4"></param>
    /// <param name="intersection"></param>
    /// <returns></returns>
    public static bool LineIntersection_between_two_segments(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4,
        ref Vector2 intersection)
    {
        float dx1;
        float dx2;
        float dx3;
        float dy1;
        float dy2;
        float dy3;
        float n1;
        float d;
        float ua;
        float lx;
        float rx;

        dx1 = p2.x - p1.x;
        // dx2 and dy2 run from p4 to p3, the reverse of the first segment's direction; the sign
        // tests below depend on that order.
        dx2 = p3.x - p4.x;

        // lx and rx become the left and right x extents of segment 1 for a quick bounding-box
        // rejection.
        if (dx1 < 0)
        {
            lx = p2.x;
            rx = p1.x;
        }
        else
        {
            rx = p2.x;
            lx = p1.x;
        }

        if (dx2 > 0)
        {
            // Rejects when the x ranges of the two segments do not overlap. Touching ends pass,
            // because the comparisons are strict.
            if (rx < p4.x || p3.x < lx)
                return false;
        }
        else
        {
            if (rx < p3.x || p4.x < lx)
                return false;
        }

        dy1 = p2.y - p1.y;
        dy2 = p3.y - p4.y;

        float uy;
        float ly;

        // The same overlap rejection on y; here ly holds the larger and uy the smaller y of
        // segment 1.
        if (dy1 < 0)
        {
            uy = p2.y;
            ly = p1.y;
        }
        else
        {
            ly = p2.y;
            uy = p1.y;
        }

        if (dy2 > 0)
        {
            if (ly < p4.y || p3.y < uy)
                return false;
        }
        else
        {
            if (ly < p3.y || p4.y < uy)
                return false;
        }

        dx3 = p1.x - p3.x;
        dy3 = p1.y - p3.y;
        // n1/d is the parameter along segment 1 and n2/d the parameter along segment 2. Each must
        // lie in [0,1]; the sign of d decides which way the inequalities point, so no division
        // happens here.
        n1 = dy2 * dx3 - dx2 * dy3;
        d = dy1 * dx2 - dx1 * dy2;

        if (d > 0)
        {
            if (n1 < 0 || n1 > d)
                return false;
        }
        else
        {
            if (n1 > 0 || n1 < d)
                return false;
        }

        float n2 = dx1 * dy3 - dy1 * dx3;

        if (d > 0)
        {
            if (n2 < 0 || n2 > d)
                return false;
        }
        else
        {
            if (n2 > 0 || n2 < d)
                return false;
        }

        // Parallel segments have d == 0. They reach here only if n1 and n2 are also 0 (collinear),
        // and are still reported as no intersection.
        if (d == 0)
            return false;

        // The point is p1 + (n1/d)*(dx1,dy1). Example: (0,0)→(2,2) against (0,2)→(2,0) gives n1 =
        // -4 and d = -8, so t/d = 1 on each axis, hence (1,1).
        float t = n1 * dx1;
        intersection.x = p1.x + t / d;
        t = n1 * dy1;
        intersection.y = p1.y + t / d;
        return true;
    }

    public static float getAngleFromVectorFloat(Vector2 dir)
    {
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // Atan2 returns (-180,180], so negative angles are moved into [0,360). For example, dir =
        // (0,-1) gives -90, which becomes 270.
        if (angle < 0f)
            angle += 360f;

        return angle;
    }

    public static bool isShort_2DArray_empty(short[,] short2DArray)
    {
        // A zero-size array has nothing to check and counts as empty; the first non-empty cell
        // ends the scan early.
        for (int i = 0; i < short2DArray.GetLength(0); i++)
        {
            for (int j = 0; j < short2DArray.GetLength(1); j++)
            {
                if (short2DArray[i, j] != BlockSettings.empty)
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Return true if Ship 2DArray doesn't break the ship requirement rules.
    /// </summary>
    /// <param name="short2DArray"></param>
    /// <returns></returns>
    public static bool does_Ship_Short_2DArray_match_Server_Settings(short[,] short2DArray)
    {
        Ship_v1_ShipRequirementsObject buffer_ShipRequirementObject =
            new Ship_v1_ShipRequirementsObject(short2DArray);
        // Inverts the rule-breaking flag, so true means the grid passed every check the
        // requirements object makes.
        return !buffer_ShipRequirementObject.getIsBreakingConditionRules();
    }


    public static List<Vector2> vector2Array_to_Vector2List(Vector2[] v2Array)
    {
        List<Vector2> v2List = new List<Vector2>();
        for (int i = 0; i < v2Array.Length; i++)
        {
            // Builds a new list of new Vector2 values in the same order as the array.
            v2List.Add(new Vector2(v2Array[i].x, v2Array[i].y));
        }

        return v2List;
    }

    public static Vector2 Vector2_Serializable_to_Vector2(Vector2_Serializable v2Serializable)
    {
        return new Vector2(v2Serializable.x, v2Serializable.y);
    }

    public static List<Vector2> Vector2_SerializableList_to_Vector2List(List<Vector2_Serializable> list_v2Serializable)
    {
        List<Vector2> v2List = new List<Vector2>();
        for (int i = 0; i < list_v2Serializable.Count; i++)
        {
            v2List.Add(new Vector2(list_v2Serializable[i].x, list_v2Serializable[i].y));
        }

        return v2List;
    }

    public static bool isCursorInsideScreen(Vector2 cursorPosition)
    {
        // The edges are inclusive: x equal to 0 or to Screen.width counts as inside.
        if (cursorPosition.x < 0 || cursorPosition.x > Screen.width || cursorPosition.y < 0 ||
            cursorPosition.y > Screen.height)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Calculate if is line colliding with circle.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <param name="c"></param>
    /// <param name="circlePosX"></param>
    /// <param name="circlePosY"></param>
    /// <param name="circleRadius"></param>
    /// <returns></returns>
    public static bool isLineCollidingWithCircle(float a, float b, float c, float circlePosX, float circlePosY,
        float circleRadius)
    {
        // Perpendicular distance from the circle centre to the line a*x + b*y + c = 0. Example:
        // a=0, b=1, c=-3 (the line y=3) and a centre at (0,0) give distance 3.
        double distance = Math.Abs((a * circlePosX) + (b * circlePosY) + c) / Math.Sqrt((a * a) + (b * b));

        // A tangent line, where the distance equals the radius, counts as colliding.
        if (circleRadius >= distance)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static int getShipBodyNumber_from_connectedBoolArray(bool[,] connectedBoolArray)
    {
        // Row-major scan, so the first true cell is the one with the lowest i and, within that
        // row, the lowest j.
        for (int i = 0; i < connectedBoolArray.GetLength(0); i++)
        {
            for (int j = 0; j < connectedBoolArray.GetLength(1); j++)
            {
                if (connectedBoolArray[i, j])
                {
                    return getShipBodyNumber(i, j);
                }
            }
        }

        return 0;
    }

    public static int getShipBodyNumber_from_shipIntArray(short[,] shipBodyInt2DArray)
    {
        for (int i = 0; i < shipBodyInt2DArray.GetLength(0); i++)
        {
            for (int j = 0; j < shipBodyInt2DArray.GetLength(1); j++)
            {
                // Same row-major scan as above, but a cell counts when it is not
                // BlockSettings.empty. A grid with no filled cell yields 0, which is also the
                // number for a block at [0,0].
                if (shipBodyInt2DArray[i, j] != BlockSettings.empty)
                {
                    return getShipBodyNumber(i, j);
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Calculate ship body number from block index of first single block (or block with the lowest numbers).
    /// </summary>
    /// <param name="firstBlockIndex_i"></param>
    /// <param name="firstBlockIndex_j"></param>
    /// <returns></returns>
    public static int getShipBodyNumber(int firstBlockIndex_i, int firstBlockIndex_j)
    {
        // Packs the indices as i*100 + j. For example, [3,7] gives 307. Numbers stay distinct only
        // while j is below 100.
        return (firstBlockIndex_i * 100) + firstBlockIndex_j;
    }

    //rotate vector around a single point
    public static Vector2 rotateVector(this Vector2 v, float degrees)
    {
        // Standard counter-clockwise 2D rotation. For example, (1,0) rotated by 90 gives about
        // (0,1). Because this is an extension method, callers can write v.rotateVector(deg).
        float radians = degrees * Mathf.Deg2Rad;
        float sin = Mathf.Sin(radians);
        float cos = Mathf.Cos(radians);

        float tx = v.x;
        float ty = v.y;

        return new Vector2((cos * tx) - (sin * ty), (sin * tx) + (cos * ty));
    }


    public static Vector2 rotateVectorTest3_SpawnAreaCreation(Vector2 v, float degrees)
    {
        float radians = degrees * Mathf.Deg2Rad;

        // Only the length of v is used: -v.x * -v.x equals v.x², so radius is (|v|, 0).
        Vector2 radius = new Vector2(Mathf.Sqrt(-v.x * -v.x + v.y * v.y), 0);
        float cs = Mathf.Cos(radians);
        float sn = Mathf.Sin(radians);
        // Rotating (|v|, 0) puts the result at the absolute angle given by degrees on a circle of
        // radius |v|, whatever v's own direction is.
        float px = radius.x * cs - radius.y * sn;
        float py = radius.x * sn + radius.y * cs;
        radius.x = px;
        radius.y = py;
        return radius;
    }

    public static void Print2DArray<T>(T[,] matrix)
    {
        for (int i = 0; i < matrix.GetLength(0); i++)
        {
            for (int j = 0; j < matrix.GetLength(1); j++)
            {
                T value = matrix[i, j];
                // Writes to System.Console, not the Unity log, one tab-separated row per line.
                System.Console.Write(value + "\t");
            }

            System.Console.WriteLine();
        }
    }

    public static void print2DArray2(bool[,] array)
    {
        Debug.Log("PRINTING BOOL 2D ARRAY:");
        String line;
        for (int i = 0; i < array.GetLength(0); i++)
        {
            line = "";
            for (int j = 0; j < array.GetLength(1); j++)
            {
                if (array[i, j])
                {
                    // Each cell is shown as "O" for true and "X" for false, followed by ", ".
                    line = line + "O, ";
                }
                else
                {
                    line = line + "X, ";
                }
            }

            Debug.Log(line);
        }
    }

    //Remove characters that arent numbers and shorten steamID string
    public static string format_SteamID_removeUnwantedCharacters_and_shorten(string steamID_string)
    {
        string formatedString;
        // Digits and whitespace survive the filter; whitespace runs then collapse to single
        // spaces, which still count toward the 17-char limit.
        formatedString = removeCharactersThatArentNumbers(steamID_string);
        formatedString = reduce_string_whitespaces(formatedString);
        int stringMaxLength = 17;
        if (formatedString.Length > stringMaxLength)
            formatedString = formatedString.Substring(0, stringMaxLength);

        return formatedString;
    }


    public static string formatPortNumber_removeUnwantedCharacters_and_shorten(string portNumberString)
    {
        string formatedString;
        formatedString = removeCharactersThatArentNumbers(portNumberString);
        formatedString = reduce_string_whitespaces(formatedString);
        // Cuts to at most five characters, enough for any port number up to 65535. The value
        // itself is not range-checked here.
        int stringMaxLength = 5;
        if (formatedString.Length > stringMaxLength)
            formatedString = formatedString.Substring(0, stringMaxLength);

        return formatedString;
    }


    public static string FormatString_Get_Safe_Spacecraft_Name(string inputName, int maxStringLength)
    {
        string formatedString;
        // Replaces invalid file-name chars with "_" first, so the name can be used in a file name;
        // then collapses whitespace and truncates.
        formatedString = string_GetSafeFilename(inputName);
        formatedString = reduce_string_whitespaces(formatedString);
        int stringMaxLength = maxStringLength;
        if (formatedString.Length > stringMaxLength)
            formatedString = formatedString.Substring(0, stringMaxLength);

        return formatedString;
    }

    public static string formatString_removeCharactersThatIsntLetterOrDigit_removeWhiteSpaces_and_shorten(
        string inputString, int maxStringLength)
    {
        string formatedString;
        // Letters, digits and whitespace remain; despite the method name, whitespace is collapsed
        // to single spaces rather than removed.
        formatedString = removeCharactersThatArentNumbersOrLetters(inputString);
        formatedString = reduce_string_whitespaces(formatedString);
        int stringMaxLength = maxStringLength;
        if (formatedString.Length > stringMaxLength)
            formatedString = formatedString.Substring(0, stringMaxLength);

        return formatedString;
    }


    public static string formatString_removeWhiteSpaces_and_shorten(string inputString, int maxStringLength)
    {
        string formatedString;
        formatedString = reduce_string_whitespaces(inputString);
        int stringMaxLength = maxStringLength;
        if (formatedString.Length > stringMaxLength)
            formatedString = formatedString.Substring(0, stringMaxLength);

        return formatedString;
    }

    public static bool IS_STRING_ALLOWED_FOR_MAP_NAME(string str)
    {
        char[] charArray = str.ToCharArray();
        // True as soon as one letter or digit appears; an empty string returns false.
        foreach (char c in charArray)
        {
            if (Char.IsLetterOrDigit(c))
            {
                return true;
            }
        }

        return false;
    }

    public static bool IS_STRING_ALLOWED_FOR_SHIP_NAME(string str)
    {
        // Sanitizes and truncates with the same steps used when the name is saved, then accepts
        // any non-empty result.
        str = FormatString_Get_Safe_Spacecraft_Name(str, ClientSettings.STRING_SHIP_NAME_MAX_LENGTH);
        if (str.Length == 0)
        {
            return false;
        }

        return true;
    }

    public static string removeCharactersThatArentNumbersOrLetters(string str)
    {
        char[] charArray = str.ToCharArray();
        // Char.IsLetterOrDigit accepts Unicode letters and digits, not just ASCII.
        charArray = Array.FindAll(charArray, (c => (Char.IsLetterOrDigit(c) || Char.IsWhiteSpace(c))));

        return new string(charArray);
    }

    public static string removeCharactersThatArentNumbers(string str)
    {
        char[] charArray = str.ToCharArray();
        // Char.IsDigit accepts any Unicode decimal digit; whitespace is kept so later steps can
        // collapse it.
        charArray = Array.FindAll(charArray, (c => (Char.IsDigit(c) || Char.IsWhiteSpace(c))));

        return new string(charArray);
    }

    public static string formatString_removeCharactersThatArentNumbers_and_shorten(string inputString,
        int maxStringLength)
    {
        string formatedString;
        formatedString = removeCharactersThatArentNumbers(inputString);
        // Unlike the other format helpers, whitespace is not collapsed here, so a kept space
        // counts toward the length.
        if (formatedString.Length > maxStringLength)
            formatedString = formatedString.Substring(0, maxStringLength);

        return formatedString;
    }

    public static string formatString_removeCharactersThatArentNumbersOrPunctuation_and_shorten_and_only_keep_one_punctuation(
        string inputString, int maxStringLength, bool isAllowNegativeNumber)
    {
        // Empty input returns at once, before the steps below index the string.
        if (inputString == "")
            return "";

        string formatedString;
        formatedString = removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(inputString, maxStringLength,
            isAllowNegativeNumber);

        if (formatedString.Length > maxStringLength)
            formatedString = formatedString.Substring(0, maxStringLength);

        // Filtering can remove every char, for example with input "abc"; returning here protects
        // the [0] indexing below.
        if (formatedString.Length == 0)
            return "";

        bool isDecimalPointFound = false;

        // Scans right to left, so the last decimal separator survives and earlier ones are
        // dropped. Writing the separator as s, "1s2s3" becomes "12s3".
        for (int i = formatedString.Length - 1; i >= 0; i--)
        {
            if (formatedString[i] == StringSettings.char_NumberDecimalSeparator)
            {
                if (isDecimalPointFound == false)
                    isDecimalPointFound = true;
                else
                {
                    formatedString = formatedString.Remove(i, 1);
                }
            }
        }

        //check if minus is only at the front
        if (isAllowNegativeNumber)
        {
            // Removes every '-' that is not at index 0. For example, "12-3" becomes "123" and
            // "-4-5" becomes "-45".
            for (int i = formatedString.Length - 1; i >= 0; i--)
            {
                if (formatedString[i] == '-')
                {
                    if (i != 0)
                        formatedString = formatedString.Remove(i, 1);
                }
            }
        }

        char filteredChar;

        // With a leading minus, the char tested for punctuation is the one after it; otherwise it
        // is the first char.
        if (isAllowNegativeNumber && formatedString[0] == '-' && formatedString.Length > 1)
        {
            filteredChar = formatedString[1];
        }
        else
        {
            filteredChar = formatedString[0];
        }

        // A lone "-" skips this block; it is caught below, because Char.IsPunctuation treats '-'
        // as punctuation.
        if ((formatedString[0] != '-') ||
            ((formatedString[0] == '-') && formatedString.Length > 1))
        {
            if (Char.IsPunctuation(filteredChar))
            {
                if (formatedString.Length == 1)
                    return "";
                formatedString = formatedString.Substring(1);
            }
        }

        // A trailing punctuation char, such as a separator at the end, is dropped. A string that
        // is only that char becomes "".
        char lastChar = formatedString[formatedString.Length - 1];
        if (Char.IsPunctuation(lastChar))
        {
            if (formatedString.Length == 1)
                return "";
            formatedString = formatedString.Substring(0, formatedString.Length - 1);
        }

        return formatedString;
    }

    public static string removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(string str, int maxStringLength,
        bool isAllowNegativeNumber)
    {
        char[] charArray = str.ToCharArray();

        if (isAllowNegativeNumber)
        {
            // The allowed set is digits, the decimal separator and, when negatives are allowed,
            // '-'.
            charArray = Array.FindAll(charArray,
                (c => ((Char.IsDigit(c) || c == StringSettings.char_NumberDecimalSeparator) || c == '-')));
        }
        else
        {
            charArray = Array.FindAll(charArray,
                (c => (Char.IsDigit(c) || c == StringSettings.char_NumberDecimalSeparator)));
        }

        string formatedString = new string(charArray);
        if (formatedString.Length > maxStringLength)
            formatedString = formatedString.Substring(0, maxStringLength);

        return formatedString;
    }

    public static float getNumberValueFromInputFieldString_float(string inputString, float minValue, float maxValue,
        int floatStrings_maxLength, bool isAllowNegativeNumber)
    {
        string formatedString =
            formatString_removeCharactersThatArentNumbersOrPunctuation_and_shorten_and_only_keep_one_punctuation(
                inputString, floatStrings_maxLength, isAllowNegativeNumber);

        float parsedValue = 0f;
        if (formatedString != "")
        {
            // float.TryParse uses the current culture, so the kept separator must match that
            // culture's decimal separator to parse.
            if (float.TryParse(formatedString, out float value))
            {
                parsedValue = value;
            }
            else
            {
                Debug.Log("");
            }
        }

        // Empty or unparsable input leaves 0, which the clamp then moves into range. For example,
        // with min 1 it returns 1.
        if (parsedValue < minValue)
            parsedValue = minValue;
        else if (parsedValue > maxValue)
            parsedValue = maxValue;

        return parsedValue;
    }

    public static string reduce_string_whitespaces(string str)
    {
        // \s+ matches any run of spaces, tabs or newlines and replaces it with one space. Leading
        // and trailing runs become one space rather than being trimmed.
        return Regex.Replace(str, @"\s+", " ");
    }

    public static void print2DArray(byte[,] array)
    {
        Debug.Log("PRINTING BYTE 2D ARRAY:");
        String line;
        for (int i = 0; i < array.GetLength(0); i++)
        {
            // Every row line starts with the literal "test " before the values.
            line = "test ";
            for (int j = 0; j < array.GetLength(1); j++)
            {
                line = line + array[i, j].ToString() + ", ";
            }

            Debug.Log(line);
        }
    }

    public static void printShipInt2DArray(short[,] array, bool useSingleLine)
    {
        Debug.Log("PRINTING SHORT 2D ARRAY:");
        String line = "{";
        for (int i = 0; i < array.GetLength(0); i++)
        {
            // Builds text shaped like a C# array initializer, "{{a, b},{c, d},};", with no comma
            // after the last value in a row.
            line = line + "{";
            for (int j = 0; j < array.GetLength(1); j++)
            {
                if (j == array.GetLength(1) - 1)
                {
                    line = line + array[i, j].ToString();
                    continue;
                }

                line = line + array[i, j].ToString() + ", ";
            }

            line = line + "},";
            // In multi-line mode each row is logged and the buffer is reset, so the closing "};"
            // is logged on its own line.
            if (!useSingleLine)
            {
                Debug.Log(line);
                line = "";
            }
        }

        line = line + "};";
        Debug.Log(line);
    }

    public static void printShipInt2DArray(short[,] array, bool useSingleLine, int startY, int endY, int startX,
        int endX)
    {
        Debug.Log("PRINTING SHORT 2D ARRAY: startY: " + startY + ", endY: " + endY + ", startX: " + startX + ", endX: " +
                  endX);
        String line = "{";
        // Both ranges are inclusive and shifted by the start indices. For example, startY=2 and
        // endY=3 print rows 2 and 3.
        for (int i = 0; i <= endY - startY; i++)
        {
            line = line + "{";
            for (int j = 0; j <= endX - startX; j++)
            {
                if (j == endX - startX)
                {
                    line = line + array[i + startY, j + startX].ToString();
                    continue;
                }

                line = line + array[i + startY, j + startX].ToString() + ", ";
            }

            line = line + "},";
            if (!useSingleLine)
            {
                Debug.Log(line);
                line = "";
            }
        }

        line = line + "};";
        Debug.Log(line);
    }

    public static void addBlockFromShipInt2DArray(short[,] target_shipInt2DArray, short[,] from_shipInt2DArray,
        int index_i, int index_j)
    {
        //Ship fixture 2x2 (changed pattern index_i and index_j)
        if (BlockSettings.isShipFixture2x2((from_shipInt2DArray[index_i, index_j]) / 10))
        {
            // Corner 0 is the lowest-i, lowest-j cell, so its partners lie at +i, +j and +i+j. The
            // other neighbours must be inside both arrays, otherwise indexing throws
            // IndexOutOfRangeException.
            if (from_shipInt2DArray[index_i, index_j] % 10 == 0)
            {
                target_shipInt2DArray[index_i + 1, index_j] = from_shipInt2DArray[index_i + 1, index_j];
                target_shipInt2DArray[index_i, index_j + 1] = from_shipInt2DArray[index_i, index_j + 1];
                target_shipInt2DArray[index_i + 1, index_j + 1] = from_shipInt2DArray[index_i + 1, index_j + 1];
            }
            else if (from_shipInt2DArray[index_i, index_j] % 10 == 1)
            {
                target_shipInt2DArray[index_i, index_j - 1] = from_shipInt2DArray[index_i, index_j - 1];
                target_shipInt2DArray[index_i + 1, index_j] = from_shipInt2DArray[index_i + 1, index_j];
                target_shipInt2DArray[index_i + 1, index_j - 1] = from_shipInt2DArray[index_i + 1, index_j - 1];
            }
            else if (from_shipInt2DArray[index_i, index_j] % 10 == 2)
            {
                target_shipInt2DArray[index_i - 1, index_j] = from_shipInt2DArray[index_i - 1, index_j];
                target_shipInt2DArray[index_i, index_j - 1] = from_shipInt2DArray[index_i, index_j - 1];
                target_shipInt2DArray[index_i - 1, index_j - 1] = from_shipInt2DArray[index_i - 1, index_j - 1];
            }
            else if (from_shipInt2DArray[index_i, index_j] % 10 == 3)
            {
                target_shipInt2DArray[index_i - 1, index_j] = from_shipInt2DArray[index_i - 1, index_j];
                target_shipInt2DArray[index_i, index_j + 1] = from_shipInt2DArray[index_i, index_j + 1];
                target_shipInt2DArray[index_i - 1, index_j + 1] = from_shipInt2DArray[index_i - 1, index_j + 1];
            }

            // The clicked cell itself is copied last, in every case including remainders outside
            // 0–3.
            target_shipInt2DArray[index_i, index_j] = from_shipInt2DArray[index_i, index_j];
        }
        else
        {
            target_shipInt2DArray[index_i, index_j] = from_shipInt2DArray[index_i, index_j];
        }
    }

    public static void removeBlockFromShipInt2DArray(short[,] shipInt2DArray, int index_i, int index_j)
    {
        //Ship fixture 2x2 (changed pattern index_i and index_j)
        if (BlockSettings.isShipFixture2x2((shipInt2DArray[index_i, index_j]) / 10))
        {
            if (shipInt2DArray[index_i, index_j] % 10 == 0)
            {
                shipInt2DArray[index_i + 1, index_j] = BlockSettings.empty;
                shipInt2DArray[index_i, index_j + 1] = BlockSettings.empty;
                shipInt2DArray[index_i + 1, index_j + 1] = BlockSettings.empty;
            }
            else if (shipInt2DArray[index_i, index_j] % 10 == 1)
            {
                shipInt2DArray[index_i, index_j - 1] = BlockSettings.empty;
                shipInt2DArray[index_i + 1, index_j] = BlockSettings.empty;
                shipInt2DArray[index_i + 1, index_j - 1] = BlockSettings.empty;
            }
            else if (shipInt2DArray[index_i, index_j] % 10 == 2)
            {
                shipInt2DArray[index_i - 1, index_j] = BlockSettings.empty;
                shipInt2DArray[index_i, index_j - 1] = BlockSettings.empty;
                shipInt2DArray[index_i - 1, index_j - 1] = BlockSettings.empty;
            }
            else if (shipInt2DArray[index_i, index_j] % 10 == 3)
            {
                shipInt2DArray[index_i - 1, index_j] = BlockSettings.empty;
                shipInt2DArray[index_i, index_j + 1] = BlockSettings.empty;
                shipInt2DArray[index_i - 1, index_j + 1] = BlockSettings.empty;
            }


            // The value is read from this cell in every condition above, so it must be cleared
            // last, after the partner cells.
            shipInt2DArray[index_i, index_j] = BlockSettings.empty;
        }
        else
        {
            shipInt2DArray[index_i, index_j] = BlockSettings.empty;
        }
    }


    public static float getAngleBetweenVectorsInDegrees2(Vector2 a, Vector2 b)
    {
        float deltaY = b.y - a.y;
        float deltaX = b.x - a.x;
        // Despite the name, this is the absolute direction of the vector from point a to point b,
        // in (-180,180].
        float result = (Mathf.Rad2Deg * Mathf.Atan2(deltaY, deltaX));
        return result;
    }

    public static float getAngleBetweenVectorsInDegrees(Vector2 a, Vector2 b)
    {
        // Signed angle from a to b via atan2(cross, dot): counter-clockwise is positive. For
        // example, a=(1,0) and b=(0,1) give atan2(1,0) = 90.
        return Mathf.Rad2Deg *
               (Mathf.Atan2(a.x * b.y - a.y * b.x,
                   a.x * b.x + a.y * b.y));
    }

    public static void setBool2DArray_to_false(bool[,] bool2DArray)
    {
        for (int i = 0; i < bool2DArray.GetLength(0); i++)
        {
            for (int j = 0; j < bool2DArray.GetLength(1); j++)
            {
                // Clears the array in place; the array reference and its size stay the same.
                bool2DArray[i, j] = false;
            }
        }
    }

    public static void setByte2DArray_to_0(byte[,] bool2DArray)
    {
        for (int i = 0; i < bool2DArray.GetLength(0); i++)
        {
            for (int j = 0; j < bool2DArray.GetLength(1); j++)
            {
                bool2DArray[i, j] = 0;
            }
        }
    }

    public static Vector2 flipVector2_horizontally(Vector2 v2)
    {
        return new Vector2(-v2.x, v2.y);
    }

    public static Vector2 flipVector2_vertically(Vector2 v2)
    {
        return new Vector2(v2.x, -v2.y);
    }

    public static void Print_Key()
    {
        Debug.Log("[Print_Key]");
        // Reads Keyboard.current, which is null when no keyboard device is present.
        Debug.Log("commaKey: " + Keyboard.current.commaKey.name);
    }

    public static float GetAngleFromVector(Vector2 vector)
    {
        // Normalizing does not change Atan2's angle; a zero vector stays zero and gives 0.
        var vecNorm = vector.normalized;
        var angle = Mathf.Atan2(vecNorm.y, vecNorm.x) * Mathf.Rad2Deg;
        // Maps into [0,360), the same as getAngleFromVectorFloat. For example, (-1,-1) gives -135,
        // which becomes 225.
        return angle < 0 ? angle + 360 : angle;
    }

    // takes two team numbers and return true if shots can hit the team
    public static bool Is_damage_target(short damageSource_teamNumber, short target_teamNumber)
    {
        // Only hits between members of the same team can be blocked, and only while the current
        // settings disable friendly fire; hits between different teams always count.
        if (damageSource_teamNumber == target_teamNumber &&
            GameSettingsManager.getCurrentGameSettings().settings_Ship.is_enable_friendly_fire == false)
        {
            return false;
        }
        else
            return true;
    }

    public static byte AdjustableGameSetting_GetNumberValueFromInputFieldString(string inputString,
        AdjustableGameSetting_Byte adjustableGameSetting_Byte)
    {
        // The digit limit equals the number of digits in max_value. For example, max 200 allows
        // three digits, so "9a99" filters to "999".
        string formatedString = formatString_removeCharactersThatArentNumbers_and_shorten(inputString,
            adjustableGameSetting_Byte.max_value.ToString().Length);
        byte parsedValue = adjustableGameSetting_Byte.min_value;
        if (formatedString != "")
        {
            // Math.Min is applied before the byte cast so that values such as 999 become 200
            // instead of wrapping. Empty input keeps min_value.
            parsedValue = (byte)Math.Min(int.Parse(formatedString), adjustableGameSetting_Byte.max_value);
        }

        if (parsedValue < adjustableGameSetting_Byte.min_value)
            parsedValue = adjustableGameSetting_Byte.min_value;
        else if (parsedValue > adjustableGameSetting_Byte.max_value)
            parsedValue = adjustableGameSetting_Byte.max_value;

        return parsedValue;
    }

    public static short AdjustableGameSetting_GetNumberValueFromInputFieldString(string inputString,
        AdjustableGameSetting_Short adjustableGameSetting_Short)
    {
        int max_value_length = adjustableGameSetting_Short.max_value.ToString().Length;
        string formatedString =
            formatString_removeCharactersThatArentNumbers_and_shorten(inputString, max_value_length);
        short parsedValue = adjustableGameSetting_Short.min_value;
        if (formatedString != "")
        {
            // Clamped to max_value before the cast to short, for the same reason as in the byte
            // overload.
            parsedValue = (short)Math.Min(int.Parse(formatedString), adjustableGameSetting_Short.max_value);
        }

        if (parsedValue < adjustableGameSetting_Short.min_value)
            parsedValue = adjustableGameSetting_Short.min_value;
        else if (parsedValue > adjustableGameSetting_Short.max_value)
            parsedValue = adjustableGameSetting_Short.max_value;

        return parsedValue;
    }

    public static int AdjustableGameSetting_GetNumberValueFromInputFieldString(string inputString,
        AdjustableGameSetting_Int adjustableGameSetting_Int)
    {
        int max_value_length = adjustableGameSetting_Int.max_value.ToString().Length;
        string formatedString =
            formatString_removeCharactersThatArentNumbers_and_shorten(inputString, max_value_length);
        int parsedValue = adjustableGameSetting_Int.min_value;
        if (formatedString != "")
        {
            // No pre-cast clamp is needed because the value is already an int; the range clamp
            // below still applies.
            parsedValue = int.Parse(formatedString);
        }

        if (parsedValue < adjustableGameSetting_Int.min_value)
            parsedValue = adjustableGameSetting_Int.min_value;
        else if (parsedValue > adjustableGameSetting_Int.max_value)
            parsedValue = adjustableGameSetting_Int.max_value;

        return parsedValue;
    }

    public static float AdjustableGameSetting_GetNumberValueFromInputFieldString(string inputString,
        AdjustableGameSetting_Float adjustableGameSetting_Float)
    {
        string formatedString =
            formatString_removeCharactersThatArentNumbersOrPunctuation_and_shorten_and_only_keep_one_punctuation(
                inputString, MultiplayerLobbyManager.floatStrings_maxLength, false);
        float parsedValue = adjustableGameSetting_Float.min_value;
        if (formatedString != "")
        {
            if (float.TryParse(formatedString, out float value))
            {
                parsedValue = value;
            }
        }

        if (parsedValue < adjustableGameSetting_Float.min_value)
            parsedValue = adjustableGameSetting_Float.min_value;
        else if (parsedValue > adjustableGameSetting_Float.max_value)
            parsedValue = adjustableGameSetting_Float.max_value;

        return parsedValue;
    }

    public static string AdjustableGameSetting_OnValueChanged(string inputString,
        AdjustableGameSetting_Byte adjustableGameSetting_Byte)
    {
        // Live filtering while the user types: the text keeps only digits and whitespace and is
        // cut to max_value's digit count. It is not clamped until the GetNumberValue overload
        // runs.
        string formatedString = formatString_removeCharactersThatArentNumbers_and_shorten(inputString,
            adjustableGameSetting_Byte.max_value.ToString().Length);

        return formatedString;
    }

    public static string AdjustableGameSetting_OnValueChanged(string inputString,
        AdjustableGameSetting_Short adjustableGameSetting_Short)
    {
        string formatedString = formatString_removeCharactersThatArentNumbers_and_shorten(inputString,
            adjustableGameSetting_Short.max_value.ToString().Length);

        return formatedString;
    }

    public static string AdjustableGameSetting_OnValueChanged(string inputString,
        AdjustableGameSetting_Int adjustableGameSetting_Int)
    {
        string formatedString = formatString_removeCharactersThatArentNumbers_and_shorten(inputString,
            adjustableGameSetting_Int.max_value.ToString().Length);

        return formatedString;
    }


    public static string AdjustableGameSetting_OnValueChanged(string inputString,
        AdjustableGameSetting_Float adjustableGameSetting_Float)
    {
        // Keeps every separator while typing; reducing to one separator and trimming punctuation
        // happen only when the value is parsed.
        string formatedString =
            removeCharacters_ThatArent_Numbers_Or_NumberDecimalSeparator(
                inputString, MultiplayerLobbyManager.floatStrings_maxLength, false);

        return formatedString;
    }

    public static Vector3 CalculateIntercept(Vector3 targetPosition, Vector3 targetVelocity,
        Vector3 projectilePosition, float projectileSpeed)
    {
        // Calculate the relative position of the target with respect to the turret
        Vector3 relativePosition = targetPosition - projectilePosition;

        // Calculate the relative velocity of the target with respect to the turret
        Vector3 relativeVelocity = targetVelocity;

        // Calculate the time to intercept using a quadratic equation
        float a = Vector3.Dot(relativeVelocity, relativeVelocity) - (projectileSpeed * projectileSpeed);
        // Solves |relativePosition + v*t| = speed*t for t, which becomes the quadratic a*t² + b*t
        // + c = 0. The projectile is assumed to start at projectilePosition and fly in a straight
        // line.
        float b = 2 * Vector3.Dot(relativeVelocity, relativePosition);
        float c = Vector3.Dot(relativePosition, relativePosition);

        float discriminant = b * b - 4 * a * c;

        if (discriminant >= 0)
        {
            // Two possible solutions for time, take the larger one (further into the future)
            float t1 = (-b + Mathf.Sqrt(discriminant)) / (2 * a);
            float t2 = (-b - Mathf.Sqrt(discriminant)) / (2 * a);

            // Example: a target at (10,0,0) with zero velocity and speed 5 gives a = -25, b = 0
            // and c = 100. The roots are -2 and 2, so t = 2 and the aim point is (10,0,0).
            float t = Mathf.Max(t1, t2);

            if (t > 0)
            {
                // Calculate the intercept point
                Vector3 interceptPoint = targetPosition + (targetVelocity * t);
                return interceptPoint;
            }
        }

        // If no valid intercept point is found, return the target's current position
        return targetPosition;
    }

    public static short Get_Enemy_Team_Number(short friendly_team_number)
    {
        // Swaps team 1 and team 2. Any other number logs an error and returns the no-team value.
        if (friendly_team_number == FinalSettings.team1Number) return FinalSettings.team2Number;
        else if (friendly_team_number == FinalSettings.team2Number) return FinalSettings.team1Number;
        else Debug.LogError("NOT VALID FRIENDLY TEAM NUMBER");

        return FinalSettings.teamNumber_noTeamSelected;
    }

    //Sort the list by the distance from a certain position
    public static void Sort_List_ShipBody_by_distance_from_position(List<ShipBody> list_ShipBodies,
        Vector3 position)
    {
        list_ShipBodies.Sort((a, b) =>
        {
            // Squared distances keep the same order as real distances without a square root; the
            // nearest ship comes first.
            float distanceA = (a.transform.position - position).sqrMagnitude;
            float distanceB = (b.transform.position - position).sqrMagnitude;
            return distanceA.CompareTo(distanceB);
        });
    }

    public static void Shuffle_List<T>(List<T> list)
    {
        // A new System.Random is made on every call, with its seed chosen by the runtime.
        System.Random rng = new System.Random();
        int n = list.Count;
        for (int i = 0; i < n; i++)
        {
            // Next(i, n) excludes n, so each position i swaps with a random index from i to n-1,
            // which includes itself. This is a forward Fisher–Yates shuffle done in place.
            int randomIndex = rng.Next(i, n);
            T temp = list[i];
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
    }
}
