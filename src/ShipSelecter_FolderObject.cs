/*
 * A folder entry in the ship browser shows the folder's name and a count of its subfolders plus
 * files whose names contain the ship file extension. It forwards clicks and scroll-wheel movement
 * to the ship storage manager. setFolderPath must be called to fill in the name and count, and it
 * also sets the path that the click handler sends.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShipSelecter_FolderObject : MonoBehaviour
{
    [SerializeField]
    private string folderPath;

    [SerializeField]
    private string folderName;
    private int numberOfFilesInFolder;

    [SerializeField]
    private TMP_Text tmp_folderName;
    [SerializeField]
    private TMP_Text tmp_numberOfFilesInFolder;

    public void setFolderPath(string folderPath)
    {
        this.folderPath = folderPath;
        // The displayed name is the last segment of the path.
        this.folderName = System.IO.Path.GetFileName(folderPath);
        tmp_folderName.text = folderName;
        setNumberOfFilesInFolder();
    }

    public void setNumberOfFilesInFolder()
    {
        numberOfFilesInFolder = 0;
        numberOfFilesInFolder += System.IO.Directory.GetDirectories(folderPath).Length;
        System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(folderPath);
        numberOfFilesInFolder += directoryInfo.GetFiles("*" + FinalSettings.fileExtension_SavedShip_v1 + "*").Length;
        // For example, 2 subfolders and 3 ship files show "(5)", while an empty folder shows
        // nothing.
        if (numberOfFilesInFolder > 0)
        {
            tmp_numberOfFilesInFolder.text = "(" + numberOfFilesInFolder.ToString() + ")";
        }
        else
        {
            tmp_numberOfFilesInFolder.text = "";
        }
    }

    public void OnPointerClick(BaseEventData baseEventData)
    {
        GameMaster.GM.getShipStorageManager().OnClick_FolderObject(folderPath);
    }


    public void OnScroll(BaseEventData baseEventData)
    {
        // Only the vertical scroll delta is passed on.
        GameMaster.GM.getShipStorageManager().OnScroll_when_pointer_is_over_map_or_folder_object(baseEventData.currentInputModule.input.mouseScrollDelta.y);
    }

}
