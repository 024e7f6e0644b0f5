/*
 * Plain data shapes for webhook traffic, mapped to JSON by property name. They cover SharePoint
 * and Outlook subscriptions as their APIs return them, incoming notifications, list answers
 * wrapped in Value, and the task folder configuration answer that ConfigureTodoWebhook builds.
 * They hold no logic.
 */
using System;
using System.Collections.Generic;

namespace Webhook.Common.Models
{
    /// <summary>
    /// A SharePoint list webhook subscription as the REST API gives it.
    /// </summary>
    public class SubscriptionModel
    {
        public string Id { get; set; }
        public string ClientState { get; set; }
        /// <summary>
        /// Kept as text; ConfigureSpWebhook copies it unchanged into the stored SPSubscription.
        /// </summary>
        public string ExpirationDateTime { get; set; }
        public string NotificationUrl { get; set; }
        public string Resource { get; set; }
    }

    public class TodoSubscriptionModel
    {
        public string Id { get; set; }
        public string SubscriptionExpirationDateTime { get; set; }
    }

    public class NotificationModel
    {
        public string Resource { get; set; }
    }

    public class ResponseModel<T>
    {
        public List<T> Value { get; set; }
    }

    public class OutlookResourceData
    {
        public DateTime CreatedDateTime { get; set; }
        public DateTime LastModifiedDateTime { get; set; }
        public string ParentFolderId { get; set; }
    }

    public class OutlookNotificationModel
    {
        public OutlookResourceData ResourceData { get; set; }
    }

    public class TaskFolderModel
    {
        public string Id { get; set; }
    }

    public class TodoWebhookConfigResponse
    {
        /// <summary>
        /// Typed object so it can carry the JObject parsed from the folder's setting property, or
        /// an empty JObject when the folder has none.
        /// </summary>
        public object TaskFolderSettings { get; set; }
        public TaskFolderModel TaskFolder { get; set; }
    }

    public class ExtendedProperty
    {
        public string PropertyId { get; set; }
        public string Value { get; set; }
    }
}
