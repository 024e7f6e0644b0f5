# Stand-in for the PnP.PowerShell module manifest (SharePoint Online cmdlets); see PnP.PowerShell.psm1.
@{
    RootModule        = 'PnP.PowerShell.psm1'
    ModuleVersion     = '1.7.0'
    GUID              = '5f2c7a4e-3b1d-4c8e-9f6a-2d7e1b0c9a11'
    Description       = 'Local stand-in for PnP.PowerShell, answering from a JSON tenant file'
    PowerShellVersion = '7.0'
    FunctionsToExport = @(
        'Connect-PnPOnline', 'Register-PnPManagementShellAccess', 'Get-PnPConnection', 'Get-PnPAccessToken', 'Get-PnPContext',
        'Get-PnPUser', 'Get-PnPTenantSite', 'Set-PnPTenantSite', 'Set-PnPSite', 'Get-PnPWeb', 'Get-PnPSubWeb', 'Get-PnPTimeZoneId',
        'Get-PnPIsSiteAliasAvailable', 'New-PnPSite', 'New-PnPTenantSite', 'New-PnPWeb', 'Get-PnPHubSite',
        'Get-PnPHubSiteChild', 'Register-PnPHubSite', 'Unregister-PnPHubSite', 'Set-PnPHubSite',
        'Add-PnPHubSiteAssociation', 'Remove-PnPHubSiteAssociation', 'Register-PnPAppCatalogSite',
        'Add-PnPSiteCollectionAppCatalog', 'Get-PnPTenantAppCatalogUrl', 'Get-PnPTheme', 'Set-PnPTheme',
        'Get-PnPSiteTemplate', 'Add-PnPDataRowsToSiteTemplate', 'Invoke-PnPSiteTemplate', 'Get-PnPList',
        'Get-PnPListItem', 'Add-PnPListItem', 'Set-PnPListItem', 'New-PnPBatch', 'Invoke-PnPBatch', 'Add-PnPAlert',
        'Get-PnPProperty', 'Invoke-PnPQuery', 'Add-PnPFile', 'Get-PnPFile', 'Get-PnPWikiPageContent',
        'Add-PnPWikiPage', 'Set-PnPWikiPageContent', 'Add-PnPWebPartToWikiPage', 'Add-PnPWebPartToWebPartPage',
        'Get-PnPWebPart', 'Get-PnPWebPartXml')
    AliasesToExport   = @('Add-PnPDataRowsToProvisioningTemplate')
    CmdletsToExport   = @()
}
