/*
 * Sends load requests to natively linked functions and collects the answer, which arrives in
 * pieces, into one string for a receiver component. Each load method first stores the path, the
 * receiver's Type and a method name, then calls the native function. The answer is fed in through
 * startChunk, any number of sendChunk calls and finishSendChunk, which finds the receiver on this
 * same GameObject and passes it the joined string by name. Only one request is held at a time: a
 * second load before finishSendChunk overwrites the stored receiver, so the answer goes to the
 * newer caller.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;
using System.Runtime.InteropServices;

class DataChunckTransfer : MonoBehaviour
{
    /// <summary>
    /// Buffer for the current answer. It is null until startChunk runs, so calling sendChunk or
    /// finishSendChunk before startChunk throws a NullReferenceException.
    /// </summary>
    StringBuilder sb;
    private const string DEBUG_LOG_CLASS_NAME = "DataChunckTransfer";
    private string resoursePath = null;
    private string methodName = null;
    private Type objectType = null;

    [DllImport("__Internal")]
    public static extern void load_pano_resource_image(string relativeImagePath);

    [DllImport("__Internal")]
    public static extern void load_pano_Krpano(string relativeKrpanoXmlPath);

    [DllImport("__Internal")]
    public static extern void load_Classic_Js_Compiled_Pano_Background(string relativeFacePaths);

    private static DataChunckTransfer instance = null;

    /// <summary>
    /// Logs an error and returns null when no instance has run Awake yet.
    /// </summary>
    public static DataChunckTransfer Instance {
        get{
            if (instance == null) {
                Debug.LogError("No DataChunckTransfer instance found.  Ensure one exists" +
                               " in the scene, or call DataChunckTransfer.Create() at startup to generate one.\n" +
                               "If one does exist but hasn't called Awake() yet, then this error is due to" +
                               " order-of-initialization.\n" +
                               "In that case, consider moving your first reference to GvrViewer.Instance" +
                               " to a later point in time.\n" +
                               "If exiting the scene, this indicates that the GvrViewer object has already" +
                               " been destroyed.");
            }
            return instance;
        }
    }

    /// <summary>
    /// The first instance to wake claims the singleton. A later one removes only this component,
    /// leaves its GameObject in place, and stops.
    /// </summary>
    void Awake() {
        if (instance == null) {
            instance = this;
        }

        if (instance != this) {
            Debug.LogError("There must be only one DataChunckTransfer object in a scene.");
            DestroyImmediate(this);
            return;
        }
    }

    public void startChunk()
    {
        sb = new StringBuilder();
    }

    public void sendChunk(string chunkData)
    {
        sb.Append(chunkData);
    }

    /// <summary>
    /// Emptying the buffer and dropping its capacity releases its memory.
    /// </summary>
    private void cleanStringBuilder(StringBuilder sb)
    {
        sb.Length = 0;
        sb.Capacity = 0;
        sb = null;
    }

    /// <summary>
    /// Uses the Type and method name stored by the last load call. SendMessage reaches every script
    /// on the GameObject, private methods included. Receivers carry
    /// RequireComponent(DataChunckTransfer) so that they sit on this object and GetComponent can
    /// find them. The buffer is emptied whether or not a receiver was found.
    /// </summary>
    public void finishSendChunk()
    {
        debugResourceData("finishSendChunk");
        Debug.Log("find receiver: " + objectType);
        Component c = GetComponent(objectType);
        if (c != null) {
            Debug.Log("receiver " + objectType + " founded, send message to method: " + methodName);
            c.SendMessage(methodName, sb.ToString());
        } else {
            Debug.Log("not founded receveiver '" + objectType + "'");
        }
        clearChunk();
    }

    public void clearChunk() {
        cleanStringBuilder(sb);
    }

    private void cleanResourceData() {
        debugResourceData("cleanResourceData");
        methodName = null;
        resoursePath = null;
        objectType = null;
    }

    private void setResourceData(string resoursePath, Type objectType, string methodName) {
        this.resoursePath = resoursePath;
        this.objectType = objectType;
        this.methodName = methodName;
        debugResourceData("setResourceData");
    }
        
    public void loadResourceImage(string resoursePath, Type objectType, string methodName) {
        setResourceData(resoursePath, objectType, methodName);
        load_pano_resource_image(resoursePath);
    }

    private void debugResourceData(string methodName) {
        Debug.Log(string.Format("{0} {1} id: {2}, path: {3}, type: {4} methodName: {5} ", DEBUG_LOG_CLASS_NAME, methodName, this.GetInstanceID(), this.resoursePath, this.objectType, this.methodName));
    }

    /// <summary>
    /// Turns the face-to-path map into one JSON string, stores it as the resource path and hands it
    /// to the native loader in a single call.
    /// </summary>
    public void loadClassicPanoBackground(Dictionary<string, string> faces, Type objectType, string methodName) {
        string facesJson = facesToJson(faces);
        setResourceData(facesJson, objectType, methodName);
        load_Classic_Js_Compiled_Pano_Background(facesJson);
    }

    /// <summary>
    /// Builds {"face":"path",...}. The counter i only grows when a comma is written: with three
    /// keys, commas follow the first two and i stops at 2, which equals Count-1, so no trailing
    /// comma is added. Values pass through Escape, which shares one scratch builder across all of
    /// them.
    /// </summary>
    private string facesToJson(Dictionary<string, string> faces) {
        StringBuilder json = new StringBuilder();
        StringBuilder escapeBuilder = new StringBuilder();
        json.Append("{");
        int i = 0;
        foreach (string face in faces.Keys) {
            json.Append(string.Format("\"{0}\":\"{1}\"", face, Escape(escapeBuilder, faces[face])));
            if (i < faces.Keys.Count -1) {
                json.Append(",");
                i++;
            }
        }
        json.Append("}");

        string s = json.ToString();
        cleanStringBuilder(json);
        cleanStringBuilder(escapeBuilder);
        return s;
    }

    /// <summary>
    /// Reuses the caller's builder and grows it to the text length plus a tenth when it is smaller
    /// (100 characters give capacity 110), since escaping only lengthens text. Backslash, quote and
    /// the five control characters listed become two-character JSON escapes, and every other
    /// character is copied as is.
    /// </summary>
    private string Escape(StringBuilder escapeBuilder, string aText)
    {
        escapeBuilder.Length = 0;
        if (escapeBuilder.Capacity < aText.Length + aText.Length / 10)
            escapeBuilder.Capacity = aText.Length + aText.Length / 10;
        foreach (char t in aText)
        {
            switch (t)
            {
            case '\\':
                escapeBuilder.Append("\\\\");
                break;
            case '\"':
                escapeBuilder.Append("\\\"");
                break;
            case '\n':
                escapeBuilder.Append("\\n");
                break;
            case '\r':
                escapeBuilder.Append("\\r");
                break;
            case '\t':
                escapeBuilder.Append("\\t");
                break;
            case '\b':
                escapeBuilder.Append("\\b");
                break;
            case '\f':
                escapeBuilder.Append("\\f");
                break;
            default:
                escapeBuilder.Append(t);
                break;
            }
        }
        string result = escapeBuilder.ToString();
        escapeBuilder.Length = 0;
        return result;
    }


    /// <summary>
    /// The request is stored first, and the native call then reads the path back from the stored
    /// field.
    /// </summary>
    public void loadKrpanoConfig(string resourcePath, Type objectType, string methodName) {
        setResourceData(resourcePath, objectType, methodName);
        load_pano_Krpano(resoursePath);
    }

}
